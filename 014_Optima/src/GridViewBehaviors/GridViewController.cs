/*
 * Manages a single grid view for a view that also implements IGridViewFacade. It handles layout
 * capture and restore, column visibility settings, rules for the summary context menu, text
 * shaping for export and print, incremental search and server-mode row focus. The default layout
 * is captured once by EnsureLayoutCaptured, and ApplyGridLayout or ResetLayout write it back
 * later. A layout string given to SetPendingLayout is applied on the next ApplyPendingLayout call.
 * RestoreSettingsFromStorage is the shared tail of these paths: it applies stored column
 * visibility and then re-runs the single-column, single-band, grouping and default-sort rules. The
 * flags it exposes tell the view which layout operation is running, and CopyStateFrom carries them
 * over to another controller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using App.ToggleState;
using CheckboxGrid;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Helpers;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using GridViewContracts;
using Priteno.Common.View.WinForms;
using Priteno.Common.View.WinForms.Components;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Controls.GridViews;
using Priteno.Common.View.WinForms.Controls.GridViews.Infrastructure;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using Priteno.Common.View.WinForms.Settings.Customization;
using Priteno.Common.View.WinForms.ViewResources;
using ServerMode;

using GridViewPrintHandler = Optima.Common.View.WinForms.Controls.GridViews.Infrastructure.GridViewPrintHandler;
using IGridColumn = Optima.Common.View.WinForms.Controls.IGridColumn;
using ILazyApplyCustomiaztionColumnSettings = Optima.Common.View.WinForms.Settings.Customization.ILazyApplyCustomiaztionColumnSettings;
using OpGridBase = Optima.Common.View.WinForms.Controls.Infrastructure.OpGridBase;
using OpGridColumn = Optima.Common.View.WinForms.Controls.OpGridColumn;
using OpOptionsColumn = Optima.Common.View.WinForms.Controls.GridViews.Options.Column.OpOptionsColumn;
using OpTimeSpanEditRepositoryItem = Optima.Common.View.WinForms.Controls.Infrastructure.OpTimeSpanEditRepositoryItem;
using SettingListColumnName = Optima.Common.View.WinForms.Settings.SettingItems.SettingListColumnName;
using ViewExportType = Optima.Common.View.WinForms.Components.ViewExportType;
using DesignModeCheck = Optima.Common.View.WinForms.DesignModeCheck;
using OpGridViewBase = Optima.Common.View.WinForms.Controls.GridViews.OpGridViewBase;
using OpGridViewResources = Optima.Common.View.WinForms.ViewResources.OpGridViewResources;
using Optima.Common.Helpers;
namespace GridViewBehaviors {
	internal partial class GridViewController {
		private readonly GridView gridView;
		/// <summary>
		/// The same object as gridView, seen through the facade; the constructor rejects views that
		/// do not implement it.
		/// </summary>
		private readonly IGridViewFacade opGridView;
		/// <summary>
		/// Null when the view does not implement ICheckboxGridView; IsCheckboxMultiSelect and
		/// NotifyFieldNamesChanged check for this.
		/// </summary>
		private readonly ICheckboxGridView extendedGridView;
		private readonly GridViewExportHandler exportHandler;
		private readonly GridViewPrintHandler printHandler;
		private readonly Optima.Common.View.WinForms.Settings.Common.LayoutHelper layoutHelper = new Optima.Common.View.WinForms.Settings.Common.LayoutHelper();
		/// <summary>
		/// True only while SetGridLayout restores a layout string; IsRestoringLayout reports it.
		/// </summary>
		private bool layoutLoading;
		private List<GridColumn> builtInColumns;
		private List<GridColumn> visibleBuiltInColumns;
		private List<GridColumn> invisibleBuiltInColumns;
		private List<GridColumn> groupedBuiltInColumns;
		private string previousLayout = string.Empty;
		/// <summary>
		/// Holds the serialized layout captured by EnsureLayoutCaptured. An empty value means
		/// nothing has been captured yet, and GetGridLayout and ApplyPendingLayout use that to
		/// trigger the capture.
		/// </summary>
		private string defaultLayout = string.Empty;
		private bool layoutInitialized;
		/// <summary>
		/// True only while EnsureLayoutCaptured reads the layout string; IsLoadingLayout reports
		/// it, and while it is set TryGetLayoutProperty does not decide SortInfo.
		/// </summary>
		private bool layoutRestoring;
		/// <summary>
		/// True only while ApplyGridLayout writes the default layout back; IsWritingLayout reports
		/// it.
		/// </summary>
		private bool defaultLayoutLoading;
		private bool summarySuppressed;
		private bool sortSuppressed;
		/// <summary>
		/// The only data column still visible, locked by HideReallyVisibleColumn; the two fields
		/// below keep its original options so RestoreReallyVisibleColumn can put them back.
		/// </summary>
		private GridColumn reallyVisibleColumn;
		private bool? reallyVisibleColumnWasAllowShowHide;
		private DefaultBoolean? reallyVisibleColumnWasAllowGroup;
		/// <summary>
		/// The only visible band, locked against moving by UpdateSingleBandMove, together with its
		/// original AllowMove value.
		/// </summary>
		private GridBand visibleBand;
		private bool? visibleBandWasAllowMove = false;
		/// <summary>
		/// The focused row saved when an incremental search starts, restored by
		/// EndIncrementalSearch when the search text does not stick.
		/// </summary>
		private int prevRowHandle = int.MinValue;
		private List<SettingListColumnName> columnSettings;
		/// <summary>
		/// Set when column settings arrive while a layout is still pending, so ApplyPendingLayout
		/// re-applies them after restoring the layout string.
		/// </summary>
		private bool restoreSettingsOnce;
		/// <summary>
		/// Nesting depth of BeginUpdate2/EndUpdate2; pending work is flushed only when it falls
		/// back to zero.
		/// </summary>
		private int updateCount;
		private ToggleState2 pendingUpdates;
		private ServerModeSortDataController serverModeController;
		private bool dataSourceChangingThroughController;
		private bool dontScale;
		private string layoutString = string.Empty;
		/// <summary>
		/// Starts as true, so the first ApplyPendingLayout applies either the pending string or the
		/// stored settings even if SetPendingLayout was never called.
		/// </summary>
		private bool applyLayoutStringOnFocused = true;
		private bool allowMoveColumns = true;
		/// <summary>
		/// Set while RestoreSettingsFromStorage changes visibility, so HideReallyVisibleColumn does
		/// not react to each single change.
		/// </summary>
		private bool applyingColumnSettings;
		/// <summary>
		/// The cloned culture installed by FixPolishDayNames, kept so later calls can see it is
		/// already in place.
		/// </summary>
		private CultureInfo fixedSortCulture;

		/// <summary>
		/// Requires a non-null view that implements IGridViewFacade and throws otherwise; the
		/// checkbox interface is optional.
		/// </summary>
		internal GridViewController(GridView gridView) {
			if (gridView == null) {
				throw new ArgumentNullException(nameof(gridView));
			}
			this.gridView = gridView;
			this.opGridView = gridView as IGridViewFacade;
			if (this.opGridView == null) {
				throw new ArgumentException("GridView must implement the IGridView interface.", nameof(gridView));
			}
			this.extendedGridView = gridView as ICheckboxGridView;
			this.exportHandler = new GridViewExportHandler(gridView);
			this.printHandler = new GridViewPrintHandler(gridView);
		}

		internal bool IsRestoringLayout() {
			return this.layoutLoading;
		}

		internal void SetIsRestoringLayout(bool value) {
			this.layoutLoading = value;
		}

		internal bool IsLayoutInitialized() {
			return this.layoutInitialized;
		}

		internal bool IsLoadingLayout() {
			return this.layoutRestoring;
		}

		internal bool IsWritingLayout() {
			return this.defaultLayoutLoading;
		}

		internal bool IsSummarySuppressed() {
			return this.summarySuppressed;
		}

		internal bool IsSortSuppressed() {
			return this.sortSuppressed;
		}

		/// <summary>
		/// Returns true when this controller decides whether a layout property is stored, with the
		/// decision in allow. It returns false when the caller should use its own rule. For
		/// example, "SortInfo" is decided from LayoutStoreSortInfo only when neither
		/// layoutRestoring nor sort suppression is set. Otherwise it falls through to the last
		/// branch and returns false.
		/// </summary>
		internal bool TryGetLayoutProperty(OptionsLayoutBase options, [System.ComponentModel.Localizable(false)] string propertyName, out bool allow) {
			if (propertyName == "ActiveFilterString") {
				allow = false;
				return true;
			} else if (propertyName == "GroupFooterShowMode") {
				allow = true;
				return true;
			} else if (propertyName == "GroupSummary") {
				allow = true;
				return true;
			} else if (propertyName == "SortInfo"
				&& !this.IsLoadingLayout()
				&& !this.IsSortSuppressed()) {
				allow = this.opGridView.LayoutStoreSortInfo;
				return true;
			} else if (propertyName == "OptionsView.NewItemRowPosition") {
				allow = false;
				return true;
			} else {
				allow = false;
				return false;
			}
		}

		/// <summary>
		/// Reads the auto-filter row visibility before the restore and writes it back afterwards
		/// when LayoutStoreShowAutoFilterRow is set, so a restored layout cannot change whether
		/// that row is shown.
		/// </summary>
		internal void ApplyLayoutPreservingAutoFilter(OptionsLayoutBase options, Action<OptionsLayoutBase> restoreFromStreamMethod) {
			bool prevAutoFilterValue = this.opGridView.ViewShowAutoFilterRow;
			restoreFromStreamMethod(options);
			if (this.opGridView.LayoutStoreShowAutoFilterRow) {
				this.opGridView.ViewShowAutoFilterRow = prevAutoFilterValue;
			}
		}

		/// <summary>Raised when a layout of another version than the current one is loaded (HandleLayoutAllow).</summary>
		internal event EventHandler LayoutSaved;

		private void RaiseLayoutSaved() {
			this.LayoutSaved?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Raises LayoutSaved only for an allowed load whose previous version differs from the
		/// view's current LayoutVersion; loads of the same version or disallowed loads raise
		/// nothing.
		/// </summary>
		internal void HandleLayoutAllow(LayoutAllowEventArgs e) {
			if (e.Allow) {
				bool eventSourceIsChanged = e.PreviousVersion != ((OptionsLayoutBase)this.gridView.OptionsLayout).LayoutVersion;
				if (eventSourceIsChanged) {
					this.RaiseLayoutSaved();
				}
			}
		}

		/// <summary>
		/// Each visible built-in column is placed right after its PrecedingColumn. If that column
		/// is hidden (VisibleIndex below zero), int.MaxValue sends it to the end. A visible column
		/// without a preceding column gets -1, which in DevExpress hides it.
		/// </summary>
		internal void RestoreColumnVisibleIndexes() {
			foreach (GridColumn col in this.builtInColumns) {
				if (col.Visible) {
					OpGridColumn opGridColumn = col as OpGridColumn;
					if (opGridColumn != null && opGridColumn.PrecedingColumn != null) {
						col.VisibleIndex = opGridColumn.PrecedingColumn.VisibleIndex >= 0 ? opGridColumn.PrecedingColumn.VisibleIndex + 1 : int.MaxValue;
					} else {
						col.VisibleIndex = -1;
					}
				}
			}
		}

		/// <summary>
		/// Lookup views are skipped entirely, so their defaultLayout stays empty. The order
		/// matters: filtered columns, default sort and numeric auto-filter conditions are settled
		/// first, so the serialized default layout already contains them.
		/// </summary>
		internal void EnsureLayoutCaptured() {
			if (!this.opGridView.IsLookupView) {
				OpGridBase ctl = this.gridView.GridControl as OpGridBase;
				if (ctl != null) {
					ctl.EnumerateFilteredColumns();
				}
				this.EnsureDefaultSort();
				foreach (GridColumn column in this.gridView.Columns) {
					this.opGridView.UpdateNumericColumnAutoFilterCondition(column);
				}
				this.SeparateBuiltInColumns(out this.visibleBuiltInColumns, out this.invisibleBuiltInColumns, out this.groupedBuiltInColumns);
				// Grouped columns that are hidden also count as part of the default layout,
				// together with the visible ones.
				foreach (IGridColumn column in this.visibleBuiltInColumns.Union(this.groupedBuiltInColumns)) {
					column.VisibleInDefaultLayout = true;
				}
				// The flag is set only around reading GridLayout, so layout-property decisions
				// made during this serialization can tell it apart from ordinary saves.
				this.layoutRestoring = true;
				this.defaultLayout = this.opGridView.GridLayout;
				this.layoutRestoring = false;
				this.layoutInitialized = true;
			}
		}

		/// <summary>
		/// Stored column settings are applied again after the default layout, so a reset keeps the
		/// visibility choices loaded by SetColumnSettings.
		/// </summary>
		internal void ApplyGridLayout() {
			if (!this.opGridView.IsLookupView) {
				this.defaultLayoutLoading = true;
				this.opGridView.GridLayout = this.defaultLayout;
				this.defaultLayoutLoading = false;
				this.RestoreSettingsFromStorage();
			}
		}

		/// <summary>
		/// Listeners on the OpGridBase control can cancel the reset in the Resetting event;
		/// LayoutReset is raised only after the layout has actually been applied. Without an
		/// OpGridBase control, the reset runs with no events.
		/// </summary>
		internal void ResetLayout() {
			CancelEventArgs cancelEventArgs = new CancelEventArgs();
			OpGridBase opgc = this.gridView.GridControl as OpGridBase;
			if (opgc != null) {
				opgc.RaiseLayoutResetting(cancelEventArgs);
			}
			if (!cancelEventArgs.Cancel) {
				this.ApplyGridLayout();
				if (opgc != null) {
					opgc.RaiseLayoutReset();
				}
			}
		}

		/// <summary>
		/// A pending layout string takes priority; otherwise the view's current layout is
		/// serialized now.
		/// </summary>
		internal string GetLayoutToApply() {
			return string.IsNullOrEmpty(this.layoutString) ? this.GetGridLayoutFromView() : this.layoutString;
		}

		/// <summary>
		/// Null or empty strings are ignored, so an earlier pending layout is not cleared by an
		/// empty call.
		/// </summary>
		internal void SetPendingLayout(string previousGridLayout) {
			if (!string.IsNullOrEmpty(previousGridLayout)) {
				this.layoutString = previousGridLayout;
				this.applyLayoutStringOnFocused = true;
			}
		}

		/// <summary>
		/// Runs at most once per pending state. If a layout string is waiting, it is applied and
		/// cleared, and stored settings follow only when restoreSettingsOnce asked for them. With
		/// no string, stored settings are applied directly. Either way the flag is cleared and the
		/// default sort is checked again.
		/// </summary>
		internal void ApplyPendingLayout() {
			if (string.IsNullOrEmpty(this.defaultLayout)) {
				this.EnsureLayoutCaptured();
			}
			if (this.applyLayoutStringOnFocused) {
				if (!string.IsNullOrEmpty(this.layoutString)) {
					this.SetGridLayout(this.layoutString);
					this.layoutString = string.Empty;
					if (this.restoreSettingsOnce) {
						this.RestoreSettingsFromStorage();
					}
				} else {
					this.RestoreSettingsFromStorage();
				}
				this.applyLayoutStringOnFocused = false;
				this.EnsureDefaultSort();
			}
		}

		/// <summary>
		/// The view's current layout as the layout string (the default-layout capture, GetLayoutToApply and
		/// OpGridViewBase.GridLayout read it).
		/// </summary>
		internal string GetGridLayoutFromView() {
			return this.layoutHelper.SaveLayout(s => this.gridView.SaveLayoutToStream(s, this.gridView.OptionsLayout));
		}

		/// <summary>
		/// Restores the view from a layout string; IsRestoringLayout is true meanwhile.
		/// </summary>
		internal void SetGridLayout(string layout) {
			this.layoutLoading = true;
			try {
				this.layoutHelper.RestoreLayout(s => this.ApplyLayoutPreservingAutoFilter(this.gridView.OptionsLayout, o => this.gridView.RestoreLayoutFromStream(s, o)), layout);
			} finally {
				this.layoutLoading = false;
			}
		}

		/// <summary>
		/// Captures the default layout on first use; for lookup views the capture does nothing, so
		/// this returns an empty string.
		/// </summary>
		internal string GetGridLayout() {
			if (string.IsNullOrEmpty(this.defaultLayout)) this.EnsureLayoutCaptured();
			return this.defaultLayout;
		}

		internal void ExportToXls(string fileToSave, string sheetName, bool openAfter) {
			this.exportHandler.ExportDataToXls(fileToSave, sheetName, openAfter);
		}

		internal void ExportView(string fileToSave, string sheetName, ViewExportType exportType, bool openAfter) {
			this.exportHandler.ExportView(fileToSave, sheetName, exportType, openAfter);
		}

		internal void CopyViewToClipboard(string sheetName, bool withoutColumnHeader) {
			this.exportHandler.ExportToClipboard(sheetName, withoutColumnHeader);
		}

		internal bool CanExportDisplayText(GridColumn column) {
			return this.exportHandler.IsDisplayTextExport(column);
		}

		/// <summary>
		/// These two calls bracket a clipboard copy; RemoveNumberGroupSeparator only changes text
		/// while the flag is set.
		/// </summary>
		internal void BeginClipboardExport() {
			this.exportHandler.IsClipboardExporting = true;
		}

		internal void EndClipboardExport() {
			this.exportHandler.IsClipboardExporting = false;
		}

		internal void PlaceholderHandlerA() { }

		internal void PlaceholderHandlerB() { }

		internal void BeforePrint() { this.printHandler.OnBeforePrint(); }

		internal void AfterPrint() { this.printHandler.OnAfterPrint(); }

		/// <summary>
		/// Depends only on whether the view is a lookup view; the column argument is not used.
		/// </summary>
		internal bool AllowColumnInteraction(GridColumn column) {
			return !this.opGridView.IsLookupView;
		}

		/// <summary>
		/// A search is allowed only on the first sorted column, and only when that column allows
		/// incremental search. Text that is empty or starts with a space is rejected. The current
		/// focused row is saved and focus moves to row 0, so the search starts at the top.
		/// </summary>
		internal bool TryStartIncrementalSearch(string findColumn) {
			if (string.IsNullOrEmpty(findColumn)
				|| findColumn.StartsWith(" ")
				|| this.gridView.SortedColumns.Count == 0) {
				return false;
			}
			GridColumn column = this.gridView.SortedColumns[0];
			if (!column.OptionsColumn.AllowIncrementalSearch) {
				return false;
			}
			this.gridView.FocusedColumn = column;
			this.prevRowHandle = this.gridView.FocusedRowHandle;
			this.gridView.FocusedRowHandle = 0;
			return true;
		}

		/// <summary>
		/// When the view's incremental text is empty or differs from findColumn, the search is
		/// treated as not taken, and focus goes back to the row saved by TryStartIncrementalSearch.
		/// </summary>
		internal void EndIncrementalSearch(string findColumn) {
			if (string.IsNullOrEmpty(this.opGridView.IncrementalText) || this.opGridView.IncrementalText != findColumn) {
				this.gridView.FocusedRowHandle = this.prevRowHandle;
				this.gridView.RefreshRow(this.gridView.FocusedRowHandle);
			}
		}

		/// <summary>
		/// The footer-summary submenu has each of its items processed, and it is disabled when none
		/// of them ends up enabled. The submenu entry itself is then hidden. Every other item is
		/// processed directly. Nothing happens when column is null.
		/// </summary>
		internal void UpdateSummaryMenuItems(DXMenuItemCollection items, GridColumn column, bool columnDecoratorIntegration) {
			if (column != null) {
				foreach (DXMenuItem item in items) {
					if (item.Tag.Equals(GridStringId.MenuFooterSummary)) {
						bool enabled = false;
						DXSubMenuItem subMenuItem = (DXSubMenuItem)item;
						foreach (DXMenuItem subItem in subMenuItem.Items) {
							this.ProcessContextButtonCreatedInternal(subItem, column, columnDecoratorIntegration);
							enabled |= subItem.Enabled;
						}
						if (!enabled) {
							subMenuItem.Enabled = false;
						}
						item.Visible = false;
					} else {
						this.ProcessContextButtonCreatedInternal(item, column, columnDecoratorIntegration);
					}
				}
			}
		}

		/// <summary>
		/// For each summary kind the precedence is the same. A group-summary disable under
		/// decorator integration wins, then the force-enable flag, then the disable flags. When
		/// none applies, Enabled stays as it was. For example, with ForceEnableAverageSummary on a
		/// yes/no column, Average stays enabled. The column must be an IGridColumn whose
		/// OptionsColumn is an OpOptionsColumn, or the casts throw.
		/// </summary>
		private void ProcessContextButtonCreatedInternal(DXMenuItem item, GridColumn column, bool columnDecoratorIntegration) {
			IGridColumn gridColumn = (IGridColumn)column;
			OpOptionsColumn opOptionsColumn = (OpOptionsColumn)column.OptionsColumn;
			if (item.Tag.Equals(GridStringId.MenuFooterAverage)) {
				if (columnDecoratorIntegration && opOptionsColumn.DisableGroupSummaries) {
					item.Enabled = false;
				} else if (opOptionsColumn.ForceEnableAverageSummary) {
					item.Enabled = true;
				} else if (opOptionsColumn.DisableAverageSummary || gridColumn.ShowValueAsYesNo) {
					item.Enabled = false;
				}
			} else if (item.Tag.Equals(GridStringId.MenuFooterCount)) {
				if (columnDecoratorIntegration && opOptionsColumn.DisableGroupSummaries) {
					item.Enabled = false;
				} else if (opOptionsColumn.ForceEnableCountSummary) {
					item.Enabled = true;
				} else if (opOptionsColumn.DisableCountSummary) {
					item.Enabled = false;
				}
			} else if (item.Tag.Equals(GridStringId.MenuFooterMax)) {
				if (columnDecoratorIntegration && opOptionsColumn.DisableGroupSummaries) {
					item.Enabled = false;
				} else if (opOptionsColumn.ForceEnableMaxSummary) {
					item.Enabled = true;
				} else if ((opOptionsColumn.DisableMaxSummary || !this.IsValueComparable(column.ColumnType))
					|| gridColumn.ShowValueAsYesNo) {
					item.Enabled = false;
				}
			} else if (item.Tag.Equals(GridStringId.MenuFooterMin)) {
				if (columnDecoratorIntegration && opOptionsColumn.DisableGroupSummaries) {
					item.Enabled = false;
				} else if (opOptionsColumn.ForceEnableMinSummary) {
					item.Enabled = true;
				} else if ((opOptionsColumn.DisableMinSummary || !this.IsValueComparable(column.ColumnType))
					|| gridColumn.ShowValueAsYesNo) {
					item.Enabled = false;
				}
			} else if (item.Tag.Equals(GridStringId.MenuFooterNone)) {
				if (columnDecoratorIntegration && opOptionsColumn.DisableGroupSummaries) {
					item.Enabled = false;
				} else if (opOptionsColumn.ForceEnableNoneSummary) {
					item.Enabled = true;
				} else if (opOptionsColumn.DisableNoneSummary) {
					item.Enabled = false;
				}
				// The None item never starts a new menu group, whatever its enabled state.
				item.BeginGroup = false;
			} else if (item.Tag.Equals(GridStringId.MenuFooterSum)) {
				if (columnDecoratorIntegration && opOptionsColumn.DisableGroupSummaries) {
					item.Enabled = false;
				} else if (opOptionsColumn.ForceEnableSumSummary) {
					item.Enabled = true;
				} else if (opOptionsColumn.DisableSumSummary || gridColumn.ShowValueAsYesNo) {
					item.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Strings are excluded explicitly even though they implement IComparable. Nullable types
		/// are unwrapped first, so int? counts as comparable through int, and object does not.
		/// </summary>
		private bool IsValueComparable(Type type) {
			if (type == typeof(string)) {
				return false;
			}
			Type underlyingType = Nullable.GetUnderlyingType(type);
			if (underlyingType != null) {
				type = underlyingType;
			}
			return typeof(System.IComparable).IsAssignableFrom(type);
		}

		/// <summary>
		/// Only the captured default layout is copied; pending layouts, settings and flags stay as
		/// they are.
		/// </summary>
		internal void CopyGridLayoutFrom(GridViewController internals) {
			this.defaultLayout = internals.defaultLayout;
		}

		internal bool? GetSavedAllowShowHide() {
			return this.reallyVisibleColumnWasAllowShowHide;
		}

		/// <summary>
		/// The value is also stored locally because SetColumnSettings reads it. When customization
		/// is turned off, an open customization form is hidden.
		/// </summary>
		internal void SetAllowColumnCustomization(bool allowMoveColumns) {
			this.allowMoveColumns = allowMoveColumns;
			this.opGridView.AllowColumnCustomization = allowMoveColumns;
			if (!allowMoveColumns && this.gridView.CustomizationForm != null) {
				this.gridView.CustomizationForm.Visible = false;
			}
		}

		/// <summary>
		/// Works only when the view asks for a fallback sort and has neither sorting nor grouping.
		/// It sorts ascending by the first visible column, in VisibleColumns order, that does not
		/// forbid sorting and is not grouped. For example, if the first column has AllowSort False,
		/// the second one is used. Group captions are refreshed in every non-design case.
		/// </summary>
		internal void EnsureDefaultSort() {
			if (DesignModeCheck.DesignMode) return;
			if (this.opGridView.AllowSortByFirstColumnWhenNoSorting && this.gridView.SortedColumns.Count == 0 && this.gridView.GroupCount == 0) {
				for (int i = 0; i < this.gridView.VisibleColumns.Count; i++) {
					var gridColumn = this.gridView.VisibleColumns[i];
					if (gridColumn.OptionsColumn.AllowSort != DefaultBoolean.False && gridColumn.GroupIndex < 0) {
						gridColumn.SortOrder = ColumnSortOrder.Ascending;
						break;
					}
				}
			}
			this.opGridView.UpdateColumnsGroupCaptions();
		}

		internal void UpdateGroupingState() {
			// With a single column, or two when one is the multi-select checkbox column, grouping
			// would leave no data column, so grouping and the group panel are turned off.
			if (!DesignModeCheck.DesignMode && (this.gridView.Columns.Count == 1 || this.gridView.Columns.Count == 2 && this.IsCheckboxMultiSelect)) {
				this.gridView.OptionsCustomization.AllowGroup = false;
				this.gridView.OptionsView.ShowGroupPanel = false;
			}
			// The list is copied first because setting GroupIndex changes GroupedColumns during
			// the loop; columns not allowed to be shown are ungrouped.
			foreach (GridColumn column in this.gridView.GroupedColumns.Cast<GridColumn>().ToList()) {
				IGridColumn gridColumn = column as IGridColumn;
				if (gridColumn != null && !gridColumn.IsCustomizationAllowShow) {
					column.GroupIndex = -1;
				}
			}
		}

		/// <summary>
		/// When only one data column is left visible (two columns in checkbox multi-select, where
		/// one is the checkbox column), that column is locked so the user cannot hide it. When
		/// grouped columns are not shown, it is also locked against grouping. Its earlier options
		/// are saved for RestoreReallyVisibleColumn. Once enough columns are visible again, the
		/// lock is released.
		/// </summary>
		internal void HideReallyVisibleColumn() {
			if (!DesignModeCheck.DesignMode && !this.applyingColumnSettings) {
				bool showGroupedColumns = this.gridView.OptionsView.ShowGroupedColumns;
				GridColumn[] visibleColumns = this.opGridView.GetReallyVisibleColumns();
				if (visibleColumns.Length == 1 && !this.IsCheckboxMultiSelect || (visibleColumns.Length == 2 && this.IsCheckboxMultiSelect)) {
					var column = visibleColumns[0];
					if (this.IsCheckboxMultiSelect) {
						column = visibleColumns.First(this.IsColumnCheckboxNotAssigned);
					}
					// Re-locking the column that is already locked is skipped, so the saved
					// original options are not overwritten with the locked values.
					if (column != null && column != this.reallyVisibleColumn) {
						this.reallyVisibleColumn = column;
						this.reallyVisibleColumnWasAllowShowHide = this.reallyVisibleColumn.OptionsColumn.AllowShowHide;
						this.reallyVisibleColumn.OptionsColumn.AllowShowHide = false;
						if (!showGroupedColumns) {
							this.reallyVisibleColumnWasAllowGroup = this.reallyVisibleColumn.OptionsColumn.AllowGroup;
							this.reallyVisibleColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
						}
					}
				} else if ((visibleColumns.Length >= 2 && !this.IsCheckboxMultiSelect) || (visibleColumns.Length >= 3 && this.IsCheckboxMultiSelect)) {
					this.RestoreReallyVisibleColumn();
				}
			}
		}

		/// <summary>
		/// Columns with a custom display format and no summary formatter get the display formatter
		/// for their summary. Sum summaries lose everything up to and including the first '=', so
		/// "SUM={0:n2}" becomes "{0:n2}".
		/// </summary>
		internal void NormalizeSummaryFormats() {
			foreach (GridColumn column in this.gridView.Columns) {
				if (column.DisplayFormat.FormatType == FormatType.Custom && column.SummaryItem.Format == null) {
					column.SummaryItem.Format = column.DisplayFormat.Format;
				}
				if (column.SummaryItem.SummaryType == SummaryItemType.Sum) {
					string summaryDisplayFormat = column.SummaryItem.DisplayFormat;
					int indexOfEq = summaryDisplayFormat.IndexOf('=');
					if (indexOfEq >= 0) {
						column.SummaryItem.DisplayFormat = summaryDisplayFormat.Remove(0, indexOfEq + 1);
					}
				}
			}
		}

		/// <summary>
		/// Does for bands what HideReallyVisibleColumn does for columns. A single visible band is
		/// locked against moving and its AllowMove is saved. When more bands become visible again,
		/// the saved value goes back and the tracking is cleared.
		/// </summary>
		internal void UpdateSingleBandMove() {
			if (!DesignModeCheck.DesignMode) {
				BandedGridView view = this.gridView as BandedGridView;
				if (view != null) {
					var singleVisibleBand = this.FindSingleVisibleBand();
					if (singleVisibleBand.Length == 1 && this.visibleBand != singleVisibleBand[0]) {
						this.visibleBand = singleVisibleBand[0];
						this.visibleBandWasAllowMove = this.visibleBand.OptionsBand.AllowMove;
						this.visibleBand.OptionsBand.AllowMove = false;
					} else if (singleVisibleBand.Length > 1 && this.visibleBand != null && this.visibleBandWasAllowMove.HasValue) {
						this.visibleBand.OptionsBand.AllowMove = this.visibleBandWasAllowMove.Value;
						this.visibleBandWasAllowMove = null;
						this.visibleBand = null;
					}
				}
			}
		}

		/// <summary>
		/// During a view export or print, empty cell text becomes "..."; outside those, text passes
		/// through unchanged.
		/// </summary>
		internal string GetDisplayTextForExport(string displayText) {
			if ((this.exportHandler.IsViewExporting || this.printHandler.IsPrinting) && string.IsNullOrEmpty(displayText)) {
				return "...";
			}
			return displayText;
		}

		/// <summary>
		/// Applies only to numeric columns during a clipboard export, using the current culture's
		/// number group separator. With en-US, "1,234.5" becomes "1234.5".
		/// </summary>
		internal string RemoveNumberGroupSeparator(string displayText, GridColumn gridColumn) {
			if (this.exportHandler.IsClipboardExporting
				&& gridColumn != null
				&& gridColumn.ColumnType.IsNumber()) {
				displayText = displayText.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator, string.Empty);
			}
			return displayText;
		}

		/// <summary>
		/// During data or view export, DateTime values go through the column's time-span editor
		/// display text when it has one, or through CheckValidDateTime otherwise. For view exports
		/// that allow formatting, the grid's displayed text is exported when it differs from what
		/// the editor would produce from the raw value. In all other cases the raw value is
		/// returned.
		/// </summary>
		internal object GetExportCellValue(object value, int rowHandle, GridColumn gridColumn, bool disableFormatting) {
			if ((this.exportHandler.IsDataExporting || this.exportHandler.IsViewExporting) && value is DateTime) {
				OpTimeSpanEditRepositoryItem timeSpanEdit = gridColumn == null ? null : gridColumn.ColumnEdit as OpTimeSpanEditRepositoryItem;
				if (timeSpanEdit != null) {
					return timeSpanEdit.GetDisplayText(value);
				} else {
					return Optima.Common.Helpers.DateTimeHelper.CheckValidDateTime(value);
				}
			}
			if (!disableFormatting && this.exportHandler.IsViewExporting && gridColumn != null) {
				string displayText = this.gridView.GetRowCellDisplayText(rowHandle, gridColumn);
				if (displayText != gridColumn.RealColumnEdit.GetDisplayText(gridColumn.DisplayFormat, value)) {
					return displayText;
				}
			}
			return value;
		}

		/// <summary>
		/// Before the criterion is built, the column's own value separators and the culture group
		/// separator for its type are stripped from the text. With a comma group separator, "1,000"
		/// on a decimal column becomes "1000".
		/// </summary>
		internal CriteriaOperator CreateAutoFilterCriterionWithSeparators(GridColumn column, AutoFilterCondition condition, object value, string databaseSpecificPart) {
			List<string> trimCharacters = new List<string>();
			OpGridColumn opColumn = column as OpGridColumn;
			if (opColumn != null) {
				trimCharacters.AddRange(opColumn.ValueSeparators);
			}
			trimCharacters.AddRange(GetColumnTrimCharacters(column));

			databaseSpecificPart = trimCharacters.Aggregate<string, string>(databaseSpecificPart, (current, separator) => current.Replace(separator, string.Empty));
			return this.opGridView.CreateAutoFilterCriterion(column, condition, value, databaseSpecificPart);
		}

		private static IEnumerable<string> GetColumnTrimCharacters(GridColumn column) {
			// Decimal columns use the currency group separator and other numeric types use the
			// number group separator. Both come from the current regional format culture.
			if (column.ColumnType == typeof(decimal)) {
				return new[] { CultureInfo.CurrentCulture.NumberFormat.CurrencyGroupSeparator };
			} else if (column.ColumnType.IsNumeric()) {
				return new[] { CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator };
			}
			return new string[0];
		}

		/// <summary>
		/// True only for real data rows: valid handles that are neither the auto-filter row nor a
		/// group row.
		/// </summary>
		internal bool IsDataRowHandle(int rowHandle) {
			return this.gridView.IsValidRowHandle(rowHandle) && !this.gridView.IsFilterRow(rowHandle) && !this.gridView.IsGroupRow(rowHandle);
		}

		/// <summary>
		/// Group rows and invalid handles give null. Rows bound through a DataView are returned as
		/// their underlying DataRow.
		/// </summary>
		internal object GetDataRow(int rowHandle) {
			if (!this.gridView.IsValidRowHandle(rowHandle) || this.gridView.IsGroupRow(rowHandle)) {
				return null;
			}
			object row = this.gridView.GetRow(rowHandle);
			return this.UnwrapDataRowView(row);
		}

		internal object UnwrapDataRowView(object row) {
			var dataRowView = row as DataRowView;
			return dataRowView != null ? dataRowView.Row : row;
		}

		/// <summary>
		/// Columns of numeric format type whose format string is "d" or "D" are switched to "g".
		/// </summary>
		internal void NormalizeDateFormatStrings() {
			foreach (GridColumn column in this.gridView.Columns) {
				if (column.DisplayFormat.FormatType == FormatType.Numeric && (column.DisplayFormat.FormatString == "d" || column.DisplayFormat.FormatString == "D")) {
					column.DisplayFormat.FormatString = "g";
				}
			}
		}

		/// <summary>
		/// While a layout is still pending, the settings are only flagged for ApplyPendingLayout.
		/// Delayed restore or disallowed column moving makes that call re-apply them after the
		/// layout string. Otherwise they are applied at once, but only when delayedLayoutRestore is
		/// set.
		/// </summary>
		internal void SetColumnSettings(List<SettingListColumnName> viewSettings, bool delayedLayoutRestore) {
			this.columnSettings = viewSettings;
			if (this.applyLayoutStringOnFocused) {
				this.restoreSettingsOnce = delayedLayoutRestore || !this.allowMoveColumns;
			} else {
				if (delayedLayoutRestore) {
					this.RestoreSettingsFromStorage();
				}
			}
		}

		internal void ClearPendingColumnSettings() {
			this.restoreSettingsOnce = false;
		}

		internal void BeginUpdate2() {
			this.updateCount++;
		}

		/// <summary>
		/// An extra EndUpdate2 at depth zero is ignored. At the outermost end the pending work runs
		/// in a fixed order: repopulate columns, relayout, then reload data. After that the flags
		/// are cleared, so the next batch starts empty.
		/// </summary>
		internal void EndUpdate2() {
			if (this.updateCount > 0) {
				this.updateCount--;
				if (this.updateCount == 0) {
					if (this.GetPendingUpdates().IsSelected) {
						((DataControllerBase)this.gridView.DataController).RePopulateColumns();
					}
					if (this.GetPendingUpdates().Relayout) {
						this.gridView.LayoutChanged();
					}
					if (this.GetPendingUpdates().ReloadData) {
						this.gridView.RefreshData();
					}
					this.GetPendingUpdates().Clear();
				}
			}
		}

		internal bool IsUpdating() {
			return this.updateCount > 0;
		}

		/// <summary>
		/// Created on first use, so callers can set pending flags without checking for null.
		/// </summary>
		internal ToggleState2 GetPendingUpdates() {
			if (this.pendingUpdates == null) {
				this.pendingUpdates = new ToggleState2();
			}
			return this.pendingUpdates;
		}

		/// <summary>
		/// Copies the layout-phase flags and the export and print handler state, but not the
		/// default layout, column settings or locked column; a null source is ignored.
		/// </summary>
		internal void CopyStateFrom(GridViewController internals) {
			if (internals != null) {
				this.layoutLoading = internals.layoutLoading;
				this.layoutRestoring = internals.IsLoadingLayout();
				this.defaultLayoutLoading = internals.IsWritingLayout();
				this.summarySuppressed = internals.IsSummarySuppressed();
				this.sortSuppressed = internals.IsSortSuppressed();
				this.exportHandler.CopyStateFrom(internals.exportHandler);
				this.printHandler.CopyStateFrom(internals.printHandler);
			}
		}

		/// <summary>
		/// In server mode, focus is not kept on the same row across data updates.
		/// </summary>
		internal void DisableKeepFocusedRowOnUpdate() {
			if (!DesignModeCheck.DesignMode) {
				OpGridBase ctl = this.gridView.GridControl as OpGridBase;
				if (ctl != null && ctl.UseServerMode) {
					this.gridView.OptionsBehavior.KeepFocusedRowOnUpdate = false;
				}
			}
		}

		/// <summary>
		/// Must be paired with AfterDataControllerChange around replacing the data controller. It
		/// remembers the current server-mode controller and whether focus suppression should carry
		/// over to the replacement.
		/// </summary>
		public void BeforeDataControllerChange() {
			this.serverModeController = this.gridView.DataController as ServerModeSortDataController;
			this.dataSourceChangingThroughController = this.opGridView.IsDataSourceChanging || (this.serverModeController != null && this.serverModeController.GetSuppressRowFocus());
		}

		/// <summary>
		/// If the controller really was replaced, the old server-mode controller stops suppressing
		/// row focus. The new one starts suppressing it when the change came through a data-source
		/// change or the old one was suppressing. The remembered state is cleared in all cases, so
		/// the next pair starts fresh.
		/// </summary>
		public void AfterDataControllerChange() {
			if (this.gridView.DataController != this.serverModeController) {
				if (this.serverModeController != null) {
					this.serverModeController.SetSuppressRowFocus(false);
				}
				if (this.dataSourceChangingThroughController) {
					var ssdc = this.gridView.DataController as ServerModeSortDataController;
					if (ssdc != null) {
						ssdc.SetSuppressRowFocus(true);
					}
				}
			}
			this.serverModeController = null;
			this.dataSourceChangingThroughController = false;
		}

		/// <summary>
		/// A column header shows its header-icon tooltip, immediately, only when the pointer is
		/// inside that header's rectangle. Outside columns, footers get a generic tooltip when none
		/// was supplied. An existing tooltip on the filter button is made immediate.
		/// </summary>
		internal void ProvideHeaderToolTip(ref ToolTipControlInfo info, GridHitInfo p) {
			if (p != null) {
				if (p.InColumn) {
					OpGridColumn column = p.Column as OpGridColumn;
					if (column != null && column.HeaderRectangle != System.Drawing.Rectangle.Empty && !string.IsNullOrEmpty(column.HeaderIcon.ToolTip) && !DesignModeCheck.DesignMode) {
						if (GridDrawing.PtInRect(column.HeaderRectangle, p.HitPoint)) {
							if (info == null) {
								info = new ToolTipControlInfo();
							}
							info.Object = column.HeaderIcon;
							info.Text = column.HeaderIcon.ToolTip;
							info.ImmediateToolTip = true;
						}
					}
				} else {
					if (info == null) {
						if (p.HitTest == GridHitTest.Footer || p.HitTest == GridHitTest.RowFooter) {
							info = new ToolTipControlInfo("FooterInfo", OpGridViewResources.FooterToolTip);
						}
					} else if (p.HitTest == GridHitTest.ColumnFilterButton) {
						info.ImmediateToolTip = true;
					}
				}
			}
		}

		/// <summary>
		/// Reads the private culture field of the sort data through reflection. For pl-PL, it
		/// installs a clone whose day names start with a capital letter. Clone gives a writable
		/// copy, so the shared culture is left untouched. Comparing with fixedSortCulture skips the
		/// work when the field already holds the installed clone.
		/// </summary>
		public void FixPolishDayNames() {
			CultureInfo c = (CultureInfo)Optima.Common.Helpers.ReflectionHelper.GetField(typeof(BaseFilterData), this.opGridView.SortData, "culture");
			if (c.Name == "pl-PL" && c != this.fixedSortCulture) {
				this.fixedSortCulture = (CultureInfo)c.Clone();
				string[] dayNames = new string[this.fixedSortCulture.DateTimeFormat.DayNames.Length];
				for (int i = 0; i < dayNames.Length; i++) {
					string dayName = this.fixedSortCulture.DateTimeFormat.DayNames[i];
					if (!string.IsNullOrEmpty(dayName)) {
						dayName = char.ToUpper(dayName[0]) + dayName.Substring(1);
					}
					dayNames[i] = dayName;
				}
				this.fixedSortCulture.DateTimeFormat.DayNames = dayNames;
				Optima.Common.Helpers.ReflectionHelper.SetField(typeof(BaseFilterData), this.opGridView.SortData, "culture", this.fixedSortCulture);
			}
		}

		private bool IsCheckboxMultiSelect {
			get {
				return this.extendedGridView != null && this.extendedGridView.IsCheckboxMultiSelect;
			}
		}

		/// <summary>
		/// Does nothing until SetColumnSettings has supplied settings. Settings that name missing
		/// columns and ask to show them are passed to a lazy-apply view for later. When the view is
		/// not lazy-apply, they are dropped. The visibility rules run again only after the flag is
		/// cleared. Restore comes before Hide so the lock can move to whichever column is now the
		/// only visible one.
		/// </summary>
		private void RestoreSettingsFromStorage() {
			if (this.columnSettings != null) {
				this.applyingColumnSettings = true;
				bool lazyApply = this.gridView is ILazyApplyCustomiaztionColumnSettings;
				List<string> notAppliedColumns = new List<string>();
				foreach (SettingListColumnName setting in this.columnSettings) {
					GridColumn column = this.gridView.Columns.ColumnByName(setting.Name);
					if (column != null) {
						((IGridColumn)column).SetVisibilityIncludingGrouping(setting.Value);
					} else {
						if (setting.Value & lazyApply) {
							notAppliedColumns.AddIfNotContains(setting.Name);
						}
					}
				}
				if (notAppliedColumns.Count > 0) {
					((ILazyApplyCustomiaztionColumnSettings)this.gridView).RegisterNotAppliedColumnVisibilitySettings(notAppliedColumns);
				}
				this.applyingColumnSettings = false;
				this.RestoreReallyVisibleColumn();
				this.HideReallyVisibleColumn();
				this.UpdateSingleBandMove();
				this.UpdateGroupingState();
				this.EnsureDefaultSort();
			}
		}

		/// <summary>
		/// Returns every visible band with at least one visible column; callers treat a length of
		/// one as the single-band case. Non-banded views give an empty array.
		/// </summary>
		private GridBand[] FindSingleVisibleBand() {
			BandedGridView view = this.gridView as BandedGridView;
			if (view != null) {
				return Optima.Common.Helpers.SequenceExtensions.FindAll<GridBand>(view.Bands, o => o.Visible && o.Columns.VisibleColumnCount > 0);
			}
			return new GridBand[0];
		}

		/// <summary>
		/// Columns the user cannot show or hide are forced back to their default-layout state.
		/// Default-visible or grouped columns that are hidden are shown again at the end, and
		/// default-hidden columns that are visible are hidden.
		/// </summary>
		private void EnforceBuiltInColumnVisibility(IEnumerable<GridColumn> visibleInDefaultLayout, IEnumerable<GridColumn> invisibleInDefaultLayout, IEnumerable<GridColumn> groupedInDefaultLayout) {
			foreach (GridColumn column in visibleInDefaultLayout.Concat(groupedInDefaultLayout)) {
				if (!column.Visible && !column.OptionsColumn.AllowShowHide) {
					column.VisibleIndex = int.MaxValue;
				}
			}
			foreach (GridColumn column in invisibleInDefaultLayout) {
				if (column.Visible && !column.OptionsColumn.AllowShowHide) {
					column.Visible = false;
				}
			}
		}

		/// <summary>
		/// A column that is visible goes into visible even when grouped. Only hidden columns with a
		/// group index count as grouped, and the rest are invisible.
		/// </summary>
		private void SeparateBuiltInColumns(out List<GridColumn> visible, out List<GridColumn> invisible, out List<GridColumn> grouped) {
			visible = new List<GridColumn>();
			invisible = new List<GridColumn>();
			grouped = new List<GridColumn>();
			foreach (GridColumn column in this.gridView.Columns) {
				if (column.Visible) {
					visible.Add(column);
				} else if (column.GroupIndex >= 0) {
					grouped.Add(column);
				} else {
					invisible.Add(column);
				}
			}
		}

		/// <summary>
		/// Compares current visibility with the given snapshots, ignoring checkbox columns, and
		/// collects field names newly shown or newly hidden. visibleAdded is true only if some
		/// column became visible. On any change it raises the event, rebuilds the data controller's
		/// columns inside Begin/EndUpdate, and refreshes the view.
		/// </summary>
		private void NotifyFieldNamesChanged(ICollection<GridColumn> visibleColumns, ICollection<GridColumn> invisibleColumns) {
			bool visibleAdded = false;
			bool changed = false;
			List<string> shownFieldNames = new List<string>();
			List<string> hiddenFieldNames = new List<string>();
			foreach (GridColumn column in this.gridView.Columns) {
				if (this.extendedGridView == null || !this.extendedGridView.IsCheckboxColumn(column)) {
					if (column.Visible) {
						if (!visibleColumns.Contains(column)) {
							changed = true;
							visibleAdded = true;
							shownFieldNames.AddIfNotContains(column.FieldName);
						}
					} else {
						if (!invisibleColumns.Contains(column)) {
							changed = true;
							hiddenFieldNames.AddIfNotContains(column.FieldName);
						}
					}
				}
			}
			if (changed) {
				this.opGridView.RaiseFieldNamesChanged(visibleAdded, shownFieldNames, hiddenFieldNames);
				((DataControllerBase)this.gridView.DataController).BeginUpdate();
				try {
					((DataControllerBase)this.gridView.DataController).RePopulateColumns();
				} finally {
					((DataControllerBase)this.gridView.DataController).EndUpdate();
				}
				this.opGridView.Refresh(false);
			}
		}

		/// <summary>
		/// Puts back only the options that were actually saved, then forgets the column, so a later
		/// HideReallyVisibleColumn can lock another one.
		/// </summary>
		private void RestoreReallyVisibleColumn() {
			if (this.reallyVisibleColumn != null) {
				if (this.reallyVisibleColumnWasAllowShowHide.HasValue) {
					this.reallyVisibleColumn.OptionsColumn.AllowShowHide = this.reallyVisibleColumnWasAllowShowHide.Value;
					this.reallyVisibleColumnWasAllowShowHide = null;
				}
				if (this.reallyVisibleColumnWasAllowGroup.HasValue) {
					this.reallyVisibleColumn.OptionsColumn.AllowGroup = this.reallyVisibleColumnWasAllowGroup.Value;
					this.reallyVisibleColumnWasAllowGroup = null;
				}
				this.reallyVisibleColumn = null;
			}
		}

		/// <summary>
		/// Scales column widths at most once and rounds up, skipping checkbox columns: 75 × 1.25 =
		/// 93.75 becomes 94. A null factor or 1 does nothing and leaves scaling available for a
		/// later call.
		/// </summary>
		private void ScaleColumnWidths(GridView view, float? scaleFactor) {
			if (!this.dontScale && scaleFactor.HasValue && scaleFactor.Value != 1f) {
				var gv = view as OpGridViewBase;
				foreach (GridColumn column in view.Columns) {
					if (gv != null && gv.IsCheckBoxColumn(column))
						continue;
					column.Width = System.Convert.ToInt32(Math.Ceiling(column.Width * scaleFactor.Value));
				}
				this.dontScale = true;
			}
		}

		/// <summary>
		/// Only used when extendedGridView is non-null, that is in checkbox multi-select mode.
		/// </summary>
		private bool IsColumnCheckboxNotAssigned(GridColumn c) => !this.extendedGridView.IsCheckboxColumn(c);
	}
}
