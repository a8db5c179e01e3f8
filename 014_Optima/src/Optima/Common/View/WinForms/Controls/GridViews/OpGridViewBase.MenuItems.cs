/*
 * Supplies the grid view's runtime behaviour for context menus, per-cell user styling, the
 * checkbox multi-select column, server-mode column limits, row selection and view refreshes. Menu
 * builders add clear-filter, ungroup and summary items, and their click handlers toggle footer,
 * group-footer and selected-row summary options. Selection is held in a list of row handles plus
 * an inverted flag. A range anchor turns two clicks into a span, and each change raises
 * multi-selection events and refreshes the view. Selection-changing and selection-changed events
 * must be raised in pairs, because the first one saves a server-mode data-controller setting that
 * the second one restores.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using AutoScroll;
using CheckboxGrid;
using RowSelection;
using DataViewerCore;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Helpers;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using GroupKeeping;
using GridSummaryControllers;
using GridViewContracts;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls.GridViews.Infrastructure;
using Optima.Common.View.WinForms.Controls.GridViews.Options;
using Optima.Common.View.WinForms.Controls.Helpers;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.GridSupport;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using PartialSummaryViews;
#pragma warning disable CS0618
using IGroupKeepingSource = GroupKeeping.IGroupKeepingSource;
using IRowSelectionViewer = RowSelection.IRowSelectionViewer;
using UserColumnStyleProperties = Priteno.Common.View.WinForms.Settings.Customization.ListCustomization.UserColumnStyleProperties;
namespace Optima.Common.View.WinForms.Controls.GridViews
{
	public abstract partial class OpGridViewBase : GridView, IServerModeListDataViewer, IListDataViewer, IDataViewer, IMasterViewer, IDetailViewer, IRowSelectionViewer, ISelectionDataViewer, IGroupKeepingSource, IPartialSummaryViewer, ISummaryHost, IMultiSelectionDataViewer, IEditableDataViewer, IListItemManipulationDataViewer, ISuspendUpdate, ICustomMenuItemsControl, ICheckboxGridView, IGridViewFacade, IExportableComponent, IChangeableDisplayMode, ICustomizableUnboundListViewer, IAutoScrollable
	{
		private void OnClearFilterSubMenuBeforeShow(object sender, DevExpress.XtraEditors.Controls.BeforeShowMenuEventArgs e)
		{
			// Puts the clear-filter item first. When other items follow it, the second item starts
			// a new group so a separator divides them.
			this.InsertClearFilterMenuItem(((DXSubMenuItem)e.Menu).Items, 0);
			if (((DXSubMenuItem)e.Menu).Items.Count > 1)
			{
				((DXSubMenuItem)e.Menu).Items[1].BeginGroup = true;
			}
		}
		private void AddClearFilterMenuItem(DXMenuItemCollection menuCollection)
		{
			// A negative index tells InsertClearFilterMenuItem to append the item rather than
			// insert it.
			this.InsertClearFilterMenuItem(menuCollection, -1);
		}
		private void InsertClearFilterMenuItem(DXMenuItemCollection menuCollection, int index)
		{
			DXMenuItem clearFilterMenuItem = this.GetClearFilterMenuItem();
			clearFilterMenuItem.Visible = this.OptionsView.ShowAutoFilterRow;
			// Enabled only while a filter is applied and the auto-filter row is shown. Visible and
			// Enabled are refreshed even when the item is already in the collection.
			clearFilterMenuItem.Enabled = (!base.ActiveFilter.IsEmpty && this.OptionsView.ShowAutoFilterRow);
			// The same item instance is never added twice, so reopening a menu that already holds
			// it leaves the collection unchanged.
			if (!menuCollection.OfType<DXMenuItem>().Contains(clearFilterMenuItem))
			{
				if (index < 0)
				{
					menuCollection.Add(clearFilterMenuItem);
				}
				else
				{
					menuCollection.Insert(index, clearFilterMenuItem);
				}
			}
		}
		private void AddResetLayoutMenuItem(DXMenuItemCollection menuCollection)
		{
			menuCollection.Add(this.GetResetLayoutMenuItem());
		}
		private void AddSortColumnMenuItem(PopupMenuShowingEventArgs e, DXMenuItemCollection menuCollection)
		{
			OpGridViewBase.ColumnSortMenuContext sortMenuContext = new OpGridViewBase.ColumnSortMenuContext();
			// The clicked row's nesting level selects which grouped column to offer. With two
			// grouped columns, a group row at level 1 yields the second grouping column, and a
			// level at or past the group count yields none.
			int rowLevel = this.GetRowLevel(e.HitInfo.RowHandle);
			sortMenuContext.Column = (rowLevel < this.SortInfo.GroupCount) ? this.SortInfo[rowLevel].Column : null;
			if (sortMenuContext.Column != null)
			{
				// The handler sets the column's GroupIndex to -1, which removes it from grouping.
				DXMenuItem dxmenuItem = new DXMenuItem(GridLocalizer.Active.GetLocalizedString(GridStringId.MenuColumnClearSorting), new EventHandler(sortMenuContext.UngroupColumn), GridMenuImages.Column.Images[3]);
				// A separator is drawn only when items already precede this one.
				bool beginGroup = menuCollection.Count > 0;
				dxmenuItem.BeginGroup = beginGroup;
				menuCollection.Add(dxmenuItem);
			}
		}
		private void AddSummaryMenuItems(DXMenuItemCollection menuCollection, GridHitTest gridHitTest)
		{
			bool allowSummaries = this.OptionsBehavior.AllowSummaries;
			if (allowSummaries)
			{
				this.AddShowSummariesMenuItem(menuCollection);
			}
			bool hasGroups = base.GroupCount > 0;
			bool allowGroupSummaries = this.OptionsBehavior.AllowGroupSummaries;
			if (allowGroupSummaries && hasGroups)
			{
				this.AddShowGroupSummariesMenuItem(menuCollection);
			}
			// The selected-rows summary item appears only at run time, with checkbox multi-select
			// on, and only for a menu opened from a column's filter button.
			if (!DesignModeCheck.DesignMode && this.OptionsSelection.CheckBoxMultiSelect && gridHitTest == GridHitTest.ColumnFilterButton)
			{
				this.AddSummariesForSelectedRowsMenuItem(menuCollection);
			}
		}
		private void AddShowSummariesMenuItem(DXMenuItemCollection menuCollection)
		{
			bool showFooter = this.OptionsView.ShowFooter;
			// The check mark mirrors whether the footer is currently shown.
			menuCollection.Add(this.GetShowSummariesMenuItem().SetChecked(showFooter).SetBeginGroup(menuCollection.Count > 0));
		}
		private void AddShowGroupSummariesMenuItem(DXMenuItemCollection menuCollection)
		{
			// The separator is skipped when the footer-summary item was just added (AllowSummaries
			// on), so the two summary items share one group.
			menuCollection.Add(this.GetShowGroupSummariesMenuItem().SetEnabled(base.GroupCount > 0).SetBeginGroup(menuCollection.Count > 0 && !this.OptionsBehavior.AllowSummaries));
		}
		private void AddSummariesForSelectedRowsMenuItem(DXMenuItemCollection menuCollection)
		{
			bool allowSummariesForSelectedRows = this.AllowSummariesForSelectedRows;
			// The item stays visible but is disabled when AllowSummariesForSelectedRows is false.
			menuCollection.Add(this.GetSummariesForSelectedRowsMenuItem().SetEnabled(allowSummariesForSelectedRows).SetBeginGroup(menuCollection.Count > 0));
		}
		/// <summary>
		/// At run time every OpGridColumn defaults its auto-filter row to a Contains match. Other
		/// column types and design mode are left as they are, and overrides may change this.
		/// </summary>
		protected virtual void ApplyColumnAutoFilterCondition(GridColumn column)
		{
			OpGridColumn opGridColumn;
			if (!DesignModeCheck.DesignMode && (opGridColumn = (column as OpGridColumn)) != null)
			{
				opGridColumn.OptionsFilter.DefaultAutoFilterCondition = AutoFilterCondition.Contains;
			}
		}
		/// <summary>
		/// Applies font colour and style read from the row's style fields. Each field holds a
		/// string that UserColumnStyleProperties.Parse turns into style properties.
		/// </summary>
		private void ApplyUserColumnStyle(int rowHandle, GridColumn column, AppearanceObject appearance)
		{
			OpGridColumn opGridColumn = column as OpGridColumn;
			if (opGridColumn != null && opGridColumn.IsUserColumn && opGridColumn.StyleFieldNames != null && opGridColumn.StyleFieldNames.Length != 0)
			{
				ICustomizableUnboundListControl customizableUnboundListControl = base.GridControl as ICustomizableUnboundListControl;
				// When the grid control can customise unbound lists, values come from the row
				// object through the unbound data handler. Otherwise they come from the DataRow,
				// and exactly one of the two sources is used.
				bool flag = customizableUnboundListControl != null && customizableUnboundListControl.CanCustomizeUnbound;
				DataRow dataRow = flag ? null : this.GetDataRow(rowHandle);
				object row = flag ? base.GetRow(rowHandle) : null;
				if (dataRow != null || row != null)
				{
					UserColumnStyleProperties userColumnStyleProperties = null;
					UserColumnStyleProperties userColumnStyleProperties2 = null;
					string[] styleFieldNames = opGridColumn.StyleFieldNames;
					// Collects at most two parsed styles: the first non-empty field becomes the
					// primary and the next non-empty one the secondary. Null, empty and non-string
					// values are skipped.
					for (int i = 0; i < styleFieldNames.Length; i++)
					{
						string text = styleFieldNames[i];
						if (!string.IsNullOrEmpty(text))
						{
							string value;
							if (flag)
							{
								value = (this.GetUnboundListDataHandler().GetCellValue(text, row) as string);
							}
							else
							{
								value = (dataRow[text] as string);
							}
							if (!string.IsNullOrEmpty(value))
							{
								UserColumnStyleProperties userColumnStyleProperties3 = UserColumnStyleProperties.Parse(value);
								if (userColumnStyleProperties == null)
								{
									userColumnStyleProperties = userColumnStyleProperties3;
									// A primary that already sets both colour and a non-regular
									// style needs no fallback, so the scan stops there.
									if (!userColumnStyleProperties.FontColor.IsEmpty && userColumnStyleProperties.FontStyle != FontStyle.Regular)
									{
										break;
									}
								}
								else
								{
									userColumnStyleProperties2 = userColumnStyleProperties3;
									break;
								}
							}
						}
					}
					Color empty = Color.Empty;
					FontStyle fontStyle = FontStyle.Regular;
					// Each property is taken from the primary and falls back to the secondary. For
					// example, if the primary gives red with regular style and the secondary gives
					// bold, the cell is drawn red and bold.
					if (userColumnStyleProperties != null)
					{
						if (!userColumnStyleProperties.FontColor.IsEmpty)
						{
							empty = userColumnStyleProperties.FontColor;
						}
						else if (userColumnStyleProperties2 != null)
						{
							empty = userColumnStyleProperties2.FontColor;
						}
						if (userColumnStyleProperties.FontStyle != FontStyle.Regular)
						{
							fontStyle = userColumnStyleProperties.FontStyle;
						}
						else if (userColumnStyleProperties2 != null)
						{
							fontStyle = userColumnStyleProperties2.FontStyle;
						}
					}
					if (!empty.IsEmpty)
					{
						appearance.ForeColor = empty;
					}
					if (fontStyle != FontStyle.Regular)
					{
						// A new Font is built from the current one with only the style replaced.
						appearance.Font = new Font(appearance.Font, fontStyle);
					}
				}
			}
		}
		/// <summary>
		/// Adds the checkbox selection column when the view has no column with that field name. All
		/// changes happen inside Begin/EndUpdate, which the finally block always closes.
		/// </summary>
		private void EnsureCheckBoxColumn()
		{
			if (!DesignModeCheck.DesignMode)
			{
				base.BeginUpdate();
				try
				{
					if (base.Columns.ColumnByFieldName("CheckBoxMultiSelect") == null)
					{
						// Row styles are switched off while the column collection changes and
						// switched back on afterwards.
						this.allowRowStyles = false;
						// The column and its checkbox editor are created only once. Later calls
						// re-add the stored instance that RemoveCheckBoxColumn took out.
						if (this.checkboxColumn == null)
						{
							OpCheckBoxRepositoryItem opCheckBoxRepositoryItem = new OpCheckBoxRepositoryItem();
							opCheckBoxRepositoryItem.Name = "uxMultiSelectCheckBox";
							base.GridControl.RepositoryItems.Add(opCheckBoxRepositoryItem);
							// Each checkbox edit is routed to OnPostEditorClicked.
							opCheckBoxRepositoryItem.EditValueChanged += new EventHandler(this.OnPostEditorClicked);
							OpGridColumn opGridColumn = (OpGridColumn)base.Columns.Add();
							this.checkboxColumn = opGridColumn;
							opGridColumn.Name = "uxCheckBoxMultiSelect";
							opGridColumn.FieldName = "CheckBoxMultiSelect";
							opGridColumn.Width = opGridColumn.MinWidth + 2;
							opGridColumn.OptionsColumn.AllowEdit = true;
							opGridColumn.OptionsColumn.AllowMove = false;
							opGridColumn.OptionsColumn.AllowSize = false;
							opGridColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
							opGridColumn.OptionsColumn.ShowCaption = false;
							opGridColumn.OptionsColumn.ShowInCustomizationForm = false;
							opGridColumn.OptionsFilter.AllowFilter = false;
							opGridColumn.OptionsColumn.FixedWidth = true;
							opGridColumn.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
							opGridColumn.ColumnEdit = opCheckBoxRepositoryItem;
							// A narrow, left-fixed, unbound Boolean column that cannot be moved,
							// sized, sorted or filtered and is hidden from the customization form.
							opGridColumn.Fixed = FixedStyle.Left;
						}
						else
						{
							base.Columns.Add(this.checkboxColumn);
						}
						this.allowRowStyles = true;
					}
					// Moving the column to the largest visible index is skipped while a layout is
					// loading or restoring, so the saved column order stands.
					if (!this.behaviorHandler.IsLoadingLayout() && !this.behaviorHandler.IsRestoringLayout())
					{
						if (this.checkboxColumn != null)
						{
							this.checkboxColumn.VisibleIndex = 2147483647;
						}
					}
				}
				finally
				{
					base.EndUpdate();
				}
			}
		}
		/// <summary>
		/// Only detaches the column. The field keeps the instance so EnsureCheckBoxColumn can
		/// re-add it.
		/// </summary>
		private void RemoveCheckBoxColumn()
		{
			if (!DesignModeCheck.DesignMode && this.checkboxColumn != null)
			{
				this.allowRowStyles = false;
				base.Columns.Remove(this.checkboxColumn);
				this.allowRowStyles = true;
			}
		}
		private void ConfigureServerModeColumn(OpGridColumn column)
		{
			this.ConfigureColumnForServerMode(column, this.DataSource as ServerModeGridDataAdapter);
		}
		/// <summary>
		/// Does nothing without a server-mode adapter, and leaves the checkbox column untouched.
		/// </summary>
		private void ConfigureColumnForServerMode(OpGridColumn column, ServerModeGridDataAdapter adapter)
		{
			if (adapter != null && !this.IsCheckBoxColumn(column))
			{
				// True when the column has no field name, its field is one of the adapter's custom
				// fields, or it is unbound. Such columns lose filtering and incremental search.
				if (!(!string.IsNullOrEmpty(column.FieldName) && !adapter.CustomFields.Contains(column.FieldName)) || column.UnboundType != DevExpress.Data.UnboundColumnType.Bound)
				{
					column.OptionsFilter.AllowFilter = false;
					column.OptionsFilter.AllowAutoFilter = false;
					column.OptionsColumn.AllowIncrementalSearch = false;
					// Sorting and grouping are turned off, and any sort order is cleared, only
					// when no alternative sort field is configured.
					if (string.IsNullOrEmpty(column.FieldNameSortGroup) && (column.SortFieldNames == null || column.SortFieldNames.Length == 0))
					{
						column.OptionsColumn.AllowSort = DefaultBoolean.False;
						column.OptionsColumn.AllowGroup = DefaultBoolean.False;
						column.SortOrder = DevExpress.Data.ColumnSortOrder.None;
					}
				}
				// Yes/No display is dropped, and the column is filtered by raw value.
				if (column.ShowValueAsYesNo)
				{
					column.ShowValueAsYesNo = false;
					column.FilterMode = ColumnFilterMode.Value;
				}
				this.UpdateColumnFilterModeInServerMode(column);
			}
		}
		private void RefreshColumnSummaries()
		{
			// Batches the reset of each column's disabled summary types into one summary update.
			base.BeginSummaryUpdate();
			foreach (OpGridColumn opGridColumn in base.Columns)
			{
				opGridColumn.ResetDisabledSummaryTypes();
			}
			base.EndSummaryUpdate();
		}
		private void ResetLastAutoFilterText()
		{
			this.currentFilterText = string.Empty;
		}
		/// <summary>
		/// Passes the selection to a summary data controller. In inverted mode the listed rows are
		/// excluded rather than included, and row handles are converted to data-source indices
		/// first.
		/// </summary>
		private void ApplySelectionToDataController()
		{
			GridSummaryDataController x;
			if ((x = (this.DataController as GridSummaryDataController)) != null)
			{
				x.SetExcludeListedRows(this.invertedSelectionMode);
				x.SetFilteredRowIndices((from p in this.selectedRowHandles
				select this.ToDataSourceRowIndex(p)).ToArray<int>());
			}
		}
		private void RecalculateSummaries()
		{
			// Selection must be applied before CalcSummary so the totals reflect the current
			// selection.
			this.ApplySelectionToDataController();
			this.DataController.CalcSummary();
		}
		private int CountColumnsWithGroupSummary()
		{
			int num = 0;
			foreach (GridColumn column in this.VisibleColumns)
			{
				if (this.HasGroupSummary(column))
				{
					num++;
				}
			}
			return num;
		}
		private string GetColumnSummaryText(GridColumn column)
		{
			string result;
			// Returns an empty string for a null column, a missing summary item or a None summary
			// type.
			if (column != null && column.SummaryItem != null && column.SummaryItem.SummaryType != SummaryItemType.None)
			{
				result = column.SummaryText;
			}
			else
			{
				result = string.Empty;
			}
			return result;
		}
		private string GetGroupRowSummaryText(int rowHandle, GridColumn column)
		{
			string text = string.Empty;
			// Returns an empty string unless the row is a group row with a group summary item
			// other than None.
			if (column != null && base.IsGroupRow(rowHandle))
			{
				DictionaryEntry rowSummaryItem = base.GetRowSummaryItem(rowHandle, column);
				GridGroupSummaryItem gridGroupSummaryItem = rowSummaryItem.Key as GridGroupSummaryItem;
				if (gridGroupSummaryItem != null && gridGroupSummaryItem.SummaryType != SummaryItemType.None)
				{
					text = gridGroupSummaryItem.GetDisplayText(rowSummaryItem.Value, false);
				}
			}
			return text;
		}
		private IList<int> GetSortedSelectedRowHandles(bool justSelected)
		{
			IList<int> list;
			// False returns the live selection list itself. True returns a new ascending copy, so
			// [7, 2, 5] becomes [2, 5, 7].
			if (!justSelected)
			{
				list = this.selectedRowHandles;
			}
			else
			{
				List<int> list2 = (from p in this.selectedRowHandles
				orderby p
				select p).ToList<int>();
				list = list2;
			}
			return list;
		}
		private bool HasGroupSummary(GridColumn column)
		{
			// Looks up the column's group summary item with row handle -1. It requires at least
			// one group row, a visible column and a summary type other than None.
			return base.DataController.GroupRowCount > 0 && column != null && column.Visible && ((GridGroupSummaryItem)base.GetRowSummaryItem(-1, column).Key != null && ((GridGroupSummaryItem)base.GetRowSummaryItem(-1, column).Key).SummaryType != SummaryItemType.None);
		}
		private void OnGridMenuItemClick(object sender, GridMenuItemClickEventArgs e)
		{
			// Sum formats drop everything up to and including the first '='. For example,
			// "Sum={0:n2}" becomes "{0:n2}".
			if (e.SummaryType == SummaryItemType.Sum)
			{
				string summaryFormat = e.SummaryFormat;
				int num = summaryFormat.IndexOf('=');
				if (num >= 0)
				{
					e.SummaryFormat = summaryFormat.Remove(0, num + 1);
				}
			}
			object tag = e.DXMenuItem.Tag;
			// Sorting from the menu replaces every existing sort with this one column.
			// BeginSort/EndSort make that a single re-sort, and Handled stops the default
			// handling.
			if (e.Column != null && (tag.Equals(GridStringId.MenuColumnSortAscending) || tag.Equals(GridStringId.MenuColumnSortDescending)))
			{
				this.BeginSort();
				this.ClearSorting();
				e.Column.SortOrder = (tag.Equals(GridStringId.MenuColumnSortAscending) ? ColumnSortOrder.Ascending : ColumnSortOrder.Descending);
				this.EndSort();
				e.Handled = true;
			}
		}
		/// <summary>
		/// Skipped while sorting is suppressed, when there are no data rows, or when no listener is
		/// registered in the Events list under this key.
		/// </summary>
		private void RaiseSelectionChanging(bool shouldFireSelectionChanged)
		{
			if (this.behaviorHandler == null || !this.behaviorHandler.IsSortSuppressed())
			{
				if (base.DataRowCount > 0)
				{
					EventHandler<GridViewSelectionEventArgs> eventHandler = base.Events[OpGridViewBase.ListenerKey03] as EventHandler<GridViewSelectionEventArgs>;
					if (eventHandler != null)
					{
						eventHandler(this, new GridViewSelectionEventArgs(shouldFireSelectionChanged));
						// In server mode, remembers whether the controller may keep a current row
						// and then switches that off. RaiseSelectionChanged restores it.
						if (base.IsServerMode)
						{
							this.savedAllowCurrentRow = new bool?(base.DataController.AllowCurrentControllerRow);
							base.DataController.AllowCurrentControllerRow = false;
						}
						if (shouldFireSelectionChanged)
						{
							// A change that fires selection events starts from an empty selection.
							this.ClearSelectedRows();
						}
					}
				}
			}
		}
		private void RaiseSelectionChanged(bool shouldFireSelectionChanged)
		{
			if (this.behaviorHandler == null || !this.behaviorHandler.IsSortSuppressed())
			{
				// The first listener is notified only when data rows exist. The restore and the
				// second listener below run regardless.
				if (base.DataRowCount > 0)
				{
					EventHandler<GridViewSelectionEventArgs> eventHandler = base.Events[OpGridViewBase.ListenerKey04] as EventHandler<GridViewSelectionEventArgs>;
					if (eventHandler != null)
					{
						eventHandler(this, new GridViewSelectionEventArgs(shouldFireSelectionChanged));
					}
				}
				// Restores the saved flag once, clears it, and re-points the controller's current
				// row at the view's current row.
				if (this.savedAllowCurrentRow.HasValue)
				{
					base.DataController.AllowCurrentControllerRow = this.savedAllowCurrentRow.Value;
					this.savedAllowCurrentRow = default(bool?);
					base.DataController.CurrentControllerRow = base.DataController.GetControllerRowHandle(this.CurrentRow);
				}
				EventHandler<GridViewSelectionEventArgs> eventHandler2 = base.Events[OpGridViewBase.ListenerKey05] as EventHandler<GridViewSelectionEventArgs>;
				if (eventHandler2 != null)
				{
					eventHandler2(this, new GridViewSelectionEventArgs(shouldFireSelectionChanged));
				}
			}
		}
		private bool SelectRowHandle(int rowHandle)
		{
			bool result;
			// Invalid handles and the auto-filter row are refused and return false.
			if (this.IsValidRowHandle(rowHandle) && !base.IsFilterRow(rowHandle))
			{
				this.selectedRowHandles.Add(rowHandle);
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}
		private bool SetRowSelected(int rowHandle, bool isSelected, bool forceSelect)
		{
			bool result = false;
			List<int> list = new List<int>();
			// A range selection replaces the whole selection with the span between the anchor
			// (lastSelectedRowHandle) and the clicked row.
			if (isSelected && this.allowRangeSelection)
			{
				// An anchor whose row is not checkbox-selected is dropped. isRangeSelecting is
				// still false here, so the reset takes effect.
				if (this.IsValidRowHandle(this.lastSelectedRowHandle) && !this.IsRowCheckboxSelected(this.lastSelectedRowHandle))
				{
					this.ResetPendingRowHandle();
				}
				// The flag keeps ClearSelectedRows-style anchor resets from wiping the anchor
				// during the span.
				this.isRangeSelecting = true;
				this.invertedSelectionMode = false;
				this.selectedRowHandles.Clear();
				this.RaiseMultiSelectionChanged(new ListControlMultiSelectionChangedEventArgs(ListControlMultiSelectionChangeType.ClearAll));
				int num = rowHandle;
				int num2 = rowHandle;
				// Bounds are ordered. Anchor 3 with a click on 7 selects 3 to 7, and anchor 9 with
				// a click on 4 selects 4 to 9. Without an anchor only the clicked row is selected.
				if (this.IsValidRowHandle(this.lastSelectedRowHandle))
				{
					if (this.lastSelectedRowHandle < rowHandle)
					{
						num = this.lastSelectedRowHandle;
					}
					else
					{
						num2 = this.lastSelectedRowHandle;
					}
				}
				else if (forceSelect && this.IsValidRowHandle(this.lastGroupRowHandle))
				{
					if (this.lastGroupRowHandle < rowHandle)
					{
						num = this.lastGroupRowHandle;
					}
					else
					{
						num2 = this.lastGroupRowHandle;
					}
					this.lastSelectedRowHandle = this.lastGroupRowHandle;
				}
				// Every handle in the span is reported in the event, even those SelectRowHandle
				// refuses. The result is true if at least one was selected.
				for (int i = num; i <= num2; i++)
				{
					result |= this.SelectRowHandle(i);
					list.Add(i);
				}
				this.isRangeSelecting = false;
			}
			else
			{
				result = this.SelectRowHandle(rowHandle);
				list.Add(rowHandle);
				// A single select moves the anchor to this row. A range select keeps the anchor,
				// so later ranges extend from the same point.
				this.lastSelectedRowHandle = rowHandle;
			}
			this.RefreshView(false);
			this.RaiseMultiSelectionChanged(new ListControlMultiSelectionChangedEventArgs(ListControlMultiSelectionChangeType.Select, list.ToArray()));
			return result;
		}
		private bool UnselectRowHandle(int rowHandle)
		{
			// Returns whether the row was in the list. The row still becomes the new anchor either
			// way.
			bool result = this.selectedRowHandles.Remove(rowHandle);
			this.lastSelectedRowHandle = rowHandle;
			this.RefreshView(false);
			this.RaiseMultiSelectionChanged(new ListControlMultiSelectionChangedEventArgs(ListControlMultiSelectionChangeType.Unselect, rowHandle));
			return result;
		}
		private void ClearSelectedRows()
		{
			this.selectedRowHandles.Clear();
			this.invertedSelectionMode = false;
			this.ResetPendingRowHandle();
			this.RaiseMultiSelectionChanged(new ListControlMultiSelectionChangedEventArgs(ListControlMultiSelectionChangeType.ClearAll));
		}
		private void ResetPendingRowHandle()
		{
			// int.MinValue marks the anchor as absent, unless a range selection is in progress.
			if (!this.isRangeSelecting)
			{
				this.lastSelectedRowHandle = int.MinValue;
			}
		}
		private bool ChangeRowSelection(int rowHandle, bool isSelected, bool forceSelect)
		{
			bool result = false;
			// A forced select with ranges allowed always selects. Otherwise the requested state is
			// flipped in inverted mode, where the list holds excluded rows. For example, selecting
			// a row in inverted mode removes it from the list.
			bool flag = forceSelect && this.allowRangeSelection;
			if (!flag)
			{
				flag = isSelected;
				if (this.invertedSelectionMode)
				{
					flag = !flag;
				}
			}
			if (flag)
			{
				// A plain select skips rows already listed. A forced select always rebuilds the
				// range.
				if (forceSelect || !this.selectedRowHandles.Contains(rowHandle))
				{
					// forceSelect is passed as isSelected, so SetRowSelected selects a range only
					// for forced calls.
					result = this.SetRowSelected(rowHandle, forceSelect, forceSelect);
				}
			}
			else
			{
				result = this.UnselectRowHandle(rowHandle);
			}
			// Closes an open checkbox editor in the focused checkbox column after the change.
			if (this.IsCheckBoxColumn(this.FocusedColumn) && this.ActiveEditor != null)
			{
				this.HideEditor();
			}
			return result;
		}
		private void RaiseMultiSelectionChanged(ListControlMultiSelectionChangedEventArgs changedEventArgs)
		{
			OpGridBase opGridBase;
			// The event is forwarded only when the grid control is an OpGridBase.
			if ((opGridBase = (base.GridControl as OpGridBase)) != null)
			{
				opGridBase.RaiseMultiSelectionChanged(changedEventArgs);
			}
		}
		private void RemoveDefaultMenuItems(DXMenuItemCollection menuCollection)
		{
			for (int i = 0; i < menuCollection.Count; i++)
			{
				object tag = menuCollection[i].Tag;
				if (tag != null && (tag.Equals(GridStringId.ColumnViewCustomizationFormTabLayoutNewCustomization) || tag.Equals(GridStringId.MenuColumnColumnCustomization)))
				{
					// Stepping i back after RemoveAt re-examines the item that shifted into the
					// freed slot.
					menuCollection.RemoveAt(i--);
				}
			}
		}
		private void OnShowFooterChanged(object sender, EventArgs e)
		{
			bool showFooter = this.OptionsView.ShowFooter;
			bool flag = ((DXMenuCheckItem)sender).Checked;
			this.OptionsView.ShowFooter = flag;
			// Summaries are recalculated only when the footer goes from hidden to shown.
			if (!showFooter && flag)
			{
				base.RefreshSummaries(false, true);
			}
		}
		private void OnGroupFooterModeChanged(object sender, EventArgs e)
		{
			this.OptionsView.GroupFooterShowMode = (((DXMenuCheckItem)sender).Checked ? GroupFooterShowMode.VisibleAlways : GroupFooterShowMode.Hidden);
		}
		private void ApplyServerModeSettings()
		{
			// Skipped while a layout is being restored. The summary controller is told whether
			// summaries cover only selected rows before recalculating.
			if (this.DataController != null && this.behaviorHandler != null && !this.behaviorHandler.IsRestoringLayout())
			{
				GridSummaryDataController x;
				if ((x = (this.DataController as GridSummaryDataController)) != null)
				{
					x.SetHasRowFilter(this.summariesForSelected);
				}
				this.RecalculateSummaries();
				this.RefreshView(false);
			}
		}
		private void OnSummariesForSelectedRowsChanged(object sender, EventArgs e)
		{
			this.SummariesForSelectedRows = ((DXMenuCheckItem)sender).Checked;
		}
		private void RefreshView(bool isRowSelect)
		{
			// isRowSelect true does a full data refresh with selection events. False only updates
			// the layout. Summaries are refreshed except in lookup views.
			if (!this.IsLockUpdate)
			{
				if (isRowSelect)
				{
					this.RefreshViewData(true);
				}
				else
				{
					base.VisualClientUpdateLayout();
				}
				if (!this.IsLookupView)
				{
					base.RefreshSummaries();
				}
				// An expanded master row at the focused row is collapsed and re-expanded so its
				// detail is rebuilt.
				if (base.GetMasterRowExpanded(base.FocusedRowHandle))
				{
					base.CollapseDetails(base.FocusedRowHandle);
					base.ExpandMasterRow(base.FocusedRowHandle);
				}
			}
		}
		private void RefreshViewData(bool changeSelection)
		{
			if (!this.IsLockUpdate)
			{
				// The lock depth is raised and always lowered in finally.
				this.IncrementLockDepth();
				try
				{
					bool flag = false;
					// Selection events wrap the refresh only when the filter row is hidden.
					// RaiseSelectionChanging(true) also empties the selection.
					if (changeSelection && !this.FilterRowVisible)
					{
						flag = true;
						this.RaiseSelectionChanging(true);
						this.IncrementUpdateDepth();
					}
					base.RefreshData();
					// Clearing the cached filter-popup values makes the next popup reload them
					// from the refreshed data.
					this.columnValues.Clear();
					if (flag)
					{
						this.DecrementUpdateDepth();
						this.RaiseSelectionChanged(true);
					}
				}
				finally
				{
					this.DecrementLockDepth();
				}
			}
		}
		/// <summary>
		/// Infers a user column's unbound type from its values. Null and DBNull values are ignored.
		/// </summary>
		private void UpdateUnboundColumnType(GridColumn column, object value)
		{
			if (!this.isSynchronizingSummary)
			{
				IUserColumn iUserColumn = (IUserColumn)column;
				if (!value.IsNullOrDBNull() && (!iUserColumn.UnboundTypeSet || column.UnboundType != DevExpress.Data.UnboundColumnType.Object))
				{
					DevExpress.Data.UnboundColumnType unboundColumnType = UnboundTypeHelper.TypeToUnboundType(value.GetType());
					if (!iUserColumn.UnboundTypeSet)
					{
						column.UnboundType = unboundColumnType;
						iUserColumn.UnboundTypeSet = true;
					}
					else if (unboundColumnType != column.UnboundType)
					{
						column.UnboundType = DevExpress.Data.UnboundColumnType.Object;
					}
				}
			}
		}
		private void AddColumnSortInfo(GridColumnSortInfo columnSortInfo, string fieldName, List<DataColumnSortInfo> sortInfo, bool isFilerSortMode = false)
		{
			// Empty field names and fields unknown to the data controller add nothing.
			if (!string.IsNullOrEmpty(fieldName))
			{
				DataColumnInfo dataColumnInfo = base.DataController.Columns[fieldName];
				if (dataColumnInfo != null)
				{
					ColumnSortOrder sortOrder = columnSortInfo.SortOrder;
					// Filter sort mode reverses Ascending and Descending. None stays None.
					if (isFilerSortMode)
					{
						switch (sortOrder)
						{
						case DevExpress.Data.ColumnSortOrder.Ascending:
							sortOrder = DevExpress.Data.ColumnSortOrder.Descending;
							break;
						case DevExpress.Data.ColumnSortOrder.Descending:
							sortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
							break;
						}
					}
					sortInfo.Add(new DataColumnSortInfo(dataColumnInfo, sortOrder, columnSortInfo.Column.GroupInterval));
				}
			}
		}
		private void OnFilterPopupOpening(object sender, CancelEventArgs e)
		{
			OpDropDown opDropDown = (OpDropDown)sender;
			object[] array;
			// Values are cached per focused column until the next data refresh clears the cache.
			this.columnValues.TryGetValue(this.FocusedColumn, out array);
			if (array == null)
			{
				ServerModeGridDataAdapter serverModeGridDataAdapter = this.DataSource as ServerModeGridDataAdapter;
				if (serverModeGridDataAdapter != null)
				{
					array = serverModeGridDataAdapter.GetUniqueColumnValues(new DevExpress.Data.Filtering.OperandProperty(this.FocusedColumn.FieldName), -1, null, true);
				}
				else
				{
					array = this.GetFilterPopupValues(this.FocusedColumn, null);
				}
				this.columnValues[this.FocusedColumn] = array;
			}
			// The empty item is offered only when the values hold no null, DBNull or empty string
			// already. The delegate is created on first use and kept in a static field.
			opDropDown.Properties.DataSource = array;
			opDropDown.Properties.ShowEmptyItem = !array.Any(new Func<object, bool>(OpGridViewBase.ColumnDelegateCache.IsNullOrEmptyValue ?? (OpGridViewBase.ColumnDelegateCache.IsNullOrEmptyValue = new Func<object, bool>(OpGridViewBase.ColumnDelegateCache.Instance.IsBlankValue))));
		}

		// The sort menu item's context: the column grouped at the clicked group row's level.
		private sealed class ColumnSortMenuContext
		{
			/// <summary>
			/// Set to the grouping column for the clicked level, or null when there is none.
			/// </summary>
			public GridColumn Column;

			/// <summary>
			/// Used as the menu item's click handler.
			/// </summary>
			public void UngroupColumn(object sender, EventArgs e)
			{
				Column.GroupIndex = -1;
			}
		}

		// The serial-mail submenu's context: its recipients' flags travel with its two click handlers.
		private sealed class MailSerialSendContext
		{
			/// <summary>
			/// Copied into each raised event's SendRepresentative.
			/// </summary>
			public bool SendRepresentative;
			/// <summary>
			/// Copied into each raised event's SendToItemsFromCurrentList.
			/// </summary>
			public bool SendFromCurrentList;
			/// <summary>
			/// The view whose RaiseMailSerialSendType receives the event.
			/// </summary>
			public OpGridViewBase View;

			public void SendPersonalizedMail(object sender, EventArgs e)
			{
				Send(true);
			}

			public void SendPlainMail(object sender, EventArgs e)
			{
				Send(false);
			}

			/// <summary>
			/// Both click handlers share this path. They differ only in the PersonalizedEmail flag.
			/// </summary>
			private void Send(bool personalized)
			{
				var args = new MailSerialSendTypeEventArgs();
				args.PersonalizedEmail = personalized;
				args.SendRepresentative = SendRepresentative;
				args.SendToItemsFromCurrentList = SendFromCurrentList;
				View.RaiseMailSerialSendType(args);
			}
		}

		// The filter popup's cached blank-value test.
		private sealed class ColumnDelegateCache
		{
			/// <summary>
			/// Shared instance whose IsBlankValue backs the cached delegate.
			/// </summary>
			public static readonly ColumnDelegateCache Instance = new ColumnDelegateCache();
			/// <summary>
			/// Filled lazily by OnFilterPopupOpening on first use.
			/// </summary>
			public static Func<object, bool> IsNullOrEmptyValue;

			/// <summary>
			/// A string of only spaces does not count as blank.
			/// </summary>
			public bool IsBlankValue(object value)
			{
				return value == null || value is DBNull || (value is string text && text.Length == 0);
			}
		}
	}
}
