/*
 * Extends a DevExpress GridView with custom data controllers, filter-row editors, context menus,
 * clipboard copying and selection notifications. Most hooks pass their work to behaviorHandler,
 * and several of them check it for null first. CreateDataController picks the controller from
 * requireDataControllerType. SetupDataController and DestroyDataController attach and detach the
 * same list-change and filter-summary handlers, so they must stay paired. Sorting, filtering and
 * BeginDataUpdate surround the base work with RaiseSelectionChanging and RaiseSelectionChanged.
 * Shared flags (restoreSortAfterUpdate, isSorting, filterChanging, customizingLayout) mark the
 * spans between these paired calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.Data.Filtering;

using DevExpress.Utils;
using DevExpress.Utils.Menu;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Scrolling;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Printing;

using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Common;
using Priteno.Common.View.WinForms.Controls.GridViews.Infrastructure;
using Priteno.Common.View.WinForms.Controls.GridViews.Options;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using Priteno.Common.View.WinForms.ViewResources;

using Optima.Common.View.WinForms.GridSupport;
using Priteno.Common.View.WinForms.Settings.Customization.ListCustomization;

using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using ClientModeGridDataAdapter = Optima.Common.View.WinForms.GridSupport.ClientModeGridDataAdapter;
using IChangeableDisplayMode = Optima.Common.View.WinForms.Controls.IChangeableDisplayMode;
using ICustomMenuItemsControl = Optima.Common.View.WinForms.Controls.ICustomMenuItemsControl;
using ICustomizableUnboundListViewer = Optima.Common.View.WinForms.Settings.Customization.ListCustomization.ICustomizableUnboundListViewer;
using IDataViewer = Optima.Common.View.WinForms.Controls.IDataViewer;
using IDetailViewer = Optima.Common.View.WinForms.Controls.IDetailViewer;
using IEditableDataViewer = Optima.Common.View.WinForms.Controls.IEditableDataViewer;
using IListDataViewer = Optima.Common.View.WinForms.Controls.IListDataViewer;
using IListItemManipulationDataViewer = Optima.Common.View.WinForms.Controls.IListItemManipulationDataViewer;
using IMasterViewer = Optima.Common.View.WinForms.Controls.IMasterViewer;
using IMultiSelectionDataViewer = Optima.Common.View.WinForms.Controls.IMultiSelectionDataViewer;
using ISelectionDataViewer = Optima.Common.View.WinForms.Controls.ISelectionDataViewer;
using IServerModeListDataViewer = Optima.Common.View.WinForms.Controls.IServerModeListDataViewer;
using ISuspendUpdate = Optima.Common.View.WinForms.Controls.ISuspendUpdate;
using OpButtonEditRepositoryItem = Optima.Common.View.WinForms.Controls.Infrastructure.OpButtonEditRepositoryItem;
using OpCheckBoxRepositoryItem = Optima.Common.View.WinForms.Controls.Infrastructure.OpCheckBoxRepositoryItem;
using OpDateEditRepositoryItem = Optima.Common.View.WinForms.Controls.Infrastructure.OpDateEditRepositoryItem;
using OpDropDownRepositoryItem = Optima.Common.View.WinForms.Controls.Infrastructure.OpDropDownRepositoryItem;
using OpGridBaseViewPrintInfo = Optima.Common.View.WinForms.Controls.GridViews.Infrastructure.OpGridBaseViewPrintInfo;
using OpGridColumn = Optima.Common.View.WinForms.Controls.OpGridColumn;
using OpGridFilterSummaryEventArgs = Optima.Common.View.WinForms.Controls.GridViews.OpGridFilterSummaryEventArgs;
using OpScrollInfo = Optima.Common.View.WinForms.Controls.GridViews.Infrastructure.OpScrollInfo;
using OpTimeSpanEditRepositoryItem = Optima.Common.View.WinForms.Controls.Infrastructure.OpTimeSpanEditRepositoryItem;
using ServerModeGridDataAdapter = Optima.Common.View.WinForms.GridSupport.ServerModeGridDataAdapter;
using Optima.Common.View.WinForms.ViewResources;
using OpGridBaseViewInfo = Optima.Common.View.WinForms.Controls.GridViews.Infrastructure.OpGridBaseViewInfo;
// The parts of OpGridViewBase that stood under the Priteno namespace; they join the Optima parts (one class).
using Priteno.Common.View.WinForms.Controls.GridViews;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms;
namespace Optima.Common.View.WinForms.Controls.GridViews
{
	/// <summary>
	/// Klasa bazowa dla wszystkich widoków na GridView
	/// </summary>
	public abstract partial class OpGridViewBase : GridView, IServerModeListDataViewer, IListDataViewer, IDataViewer, IMasterViewer, IDetailViewer, RowSelection.IRowSelectionViewer, ISelectionDataViewer, GroupKeeping.IGroupKeepingSource, PartialSummaryViews.IPartialSummaryViewer, DataViewerCore.ISummaryHost, IMultiSelectionDataViewer, IEditableDataViewer, IListItemManipulationDataViewer, ISuspendUpdate, ICustomMenuItemsControl, CheckboxGrid.ICheckboxGridView, GridViewContracts.IGridViewFacade, Optima.Common.View.WinForms.Components.IExportableComponent, IChangeableDisplayMode, ICustomizableUnboundListViewer, AutoScroll.IAutoScrollable
	{
        /// <summary>
        /// Works in two passes. First it undoes every editor the previous call created: it clears
        /// the column's ColumnEdit, resets the condition override, detaches the popup handler and
        /// removes the item from the grid repository. Then it creates one OpDropDownRepositoryItem
        /// for each column that has UseUniqueValuesDropDownAsFilterRowEditor set. Calling it
        /// repeatedly leaves only the current set registered.
        /// </summary>
        internal void RebuildDropDownEditors()
        {
            foreach (var editorsForColumn in dropDownEditors)
            {
                editorsForColumn.Key.ColumnEdit = null;
                editorsForColumn.Key.OptionsFilter.AutoFilterConditionOverride = AutoFilterCondition.Default;

                // Runs after the override is reset to Default, so the column's condition is
                // reapplied from its own settings and not from the Equals forced by an earlier
                // rebuild.
                ApplyColumnAutoFilterCondition(editorsForColumn.Key);

				// Detaches the handler before the item is dropped, so a discarded editor keeps no
				// link to this view.
				editorsForColumn.Value.QueryPopUp -= OnFilterPopupOpening;
				GridControl.RepositoryItems.Remove(editorsForColumn.Value);
            }
            // The dictionary is cleared after the loop, because it cannot be changed while it is
            // being enumerated.
            dropDownEditors.Clear();

            // Assumes every column is an OpGridColumn; Cast throws InvalidCastException on any
            // other column type.
            var columns = this.Columns.Cast<OpGridColumn>();

            foreach (var column in columns.Where(x => x.OptionsFilter.UseUniqueValuesDropDownAsFilterRowEditor))
            {
                var editor = new OpDropDownRepositoryItem();
				editor.QueryPopUp += OnFilterPopupOpening;
                GridControl.RepositoryItems.Add(editor);
                // Uses the indexer, so a column already present would simply be replaced rather
                // than causing a duplicate-key exception.
                dropDownEditors[column] = editor;

                // nadpisujemy typ warunku wyszukiwania, bo są już wybierane wartości z listy
                column.OptionsFilter.AutoFilterConditionOverride = AutoFilterCondition.Equals;
            }
        }

		internal void RaiseViewEvent(Grid.Models.ColumnStateEventArgs e)
		{
			// Looks up the subscribers stored in the Events list under this key; with no
			// subscriber nothing is raised.
			var handler = Events[BeforeSetMenuItemAvailabilityEventKey] as EventHandler<Grid.Models.ColumnStateEventArgs>;

			if (handler != null)
			{
				handler(this, e);
			}
		}

		private void RaiseMailSerialSendType(MailSerialSendTypeEventArgs e)
		{
			// Same pattern as RaiseViewEvent, but under ListenerKey13; it is reached through
			// SendSerialMail.
			var handler = Events[ListenerKey13] as EventHandler<MailSerialSendTypeEventArgs>;

			if (handler != null)
			{
				handler(this, e);
			}
		}

		private bool HasActiveFilterOrSelection()
		{
			// Decides whether the checkbox column's clear-filter button starts enabled in
			// CreateClearFilterButtonEdit.
			return ActiveFilter.IsEmpty == false || HasSelectedItems;
		}
		
		/// <summary>
		/// Re-exposes the base handler as protected internal, so other types in the assembly can
		/// reach it.
		/// </summary>
		protected internal new DevExpress.XtraGrid.Views.Base.Handler.BaseViewHandler Handler
		{
			get
			{
				return base.Handler;
			}
		}

		protected internal new void ShowEditorOnMouse(bool onMouseDown)
		{ 
			// Hides the base overload and forwards to the two-argument version with null as the
			// second argument.
			ShowEditorOnMouse(onMouseDown, null);
		}

		protected bool IsDataSourceChanging
		{
			get
			{
				return isDataSourceChanging;
			}
			set
			{
				// The flag is also read by OnBeforeSorting and OnAfterSorting, which skip
				// selection notifications while it is true.
				isDataSourceChanging = value;

				// Only the server-mode controller is told to suppress row focus; with any other
				// controller the flag is only stored.
				if (DataController is ServerMode.ServerModeSortDataController)
				{
					(DataController as ServerMode.ServerModeSortDataController).SetSuppressRowFocus(value);
				}
			}
		}

		public override bool IsLevelDefault
		{
            get
			{
				// While editModeActive is set, the view reports itself as the default level
				// whatever the base says.
				return editModeActive || base.IsLevelDefault;
			}
		}

		/// <summary>
		/// Subclasses that return true get the stock DevExpress controller from
		/// CreateDataController.
		/// </summary>
		protected virtual bool IsLookupView
		{
			get
			{
				return false;
			}
		}

		protected OpGridBaseViewInfo ViewInfo
		{
            get
			{
				// The as-cast yields null whenever the base ViewInfo is not an OpGridBaseViewInfo.
				return base.ViewInfo as OpGridBaseViewInfo;
			}
		}

		protected OpScrollInfo ScrollInfo
		{
            get
			{
				// CreateScrollInfo builds an OpScrollInfo, so this cast finds the expected type
				// for views created through it.
				return base.ScrollInfo as OpScrollInfo;
			}
		}

		/// <summary>
		/// Nazwa widoku (jako string)
		/// </summary>
		protected override string ViewName
		{
			get
			{
				return "OpGridView";
			}
		}

		/// <summary>
		/// Definiowane elementy menu kontekstowego GridView
		/// </summary>
        [Category("Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Definiowane elementy menu kontekstowego GridView")]
		public DevExpress.Utils.Menu.DXMenuItemCollection CustomMenuItems
		{
            get
			{
				// Calls GetCustomMenuItems on every read; AddRowMenuItems uses the same source.
				return GetCustomMenuItems();
			}
		}
		
		protected internal bool AllowSummariesForSelectedRows
		{
			get
			{
				// Selection summaries are off in design mode and whenever multi-selection is
				// disabled.
				return !DesignModeCheck.DesignMode && MultiSelectionEnabled;
			}
		}

		protected override bool AllowColumnVisibleOrderBehavior => false;

		protected override void ActivateEditor(GridCellInfo cell)
        {
			// customizingLayout is true only for the duration of the base activation call.
			customizingLayout = true;
            base.ActivateEditor(cell);
			customizingLayout = false;
		}


		/// <summary>
		/// Ustawianie właściwości wymaganch przy serwerowym filtrowaniu
		/// https://www.devexpress.com/Support/Center/Question/Details/Q426806
		/// </summary>
		protected void UpdateColumnFilterModeInServerMode(GridColumn column)
		{
			// Applies only to server-mode adapters, and only to numeric columns.
			if (DataSource is ServerModeGridDataAdapter &&
				column.DisplayFormat.FormatType == FormatType.Numeric)
			{
				// https://www.devexpress.com/Support/Center/Question/Details/Q426806/cannot-filter-on-a-calculated-column-only-in-server-mode
				column.FilterMode = ColumnFilterMode.DisplayText;
			}
		}

		/// <summary>
		/// Ustawienie domyślnego operatora filtra automatycznego dla kolumn numerycznych
		/// </summary>
		protected void UpdateNumericColumnAutoFilterCondition(GridColumn column)
		{
			// Outside design mode, numeric columns filter by exact match instead of the grid's
			// default condition.
			if (!DesignModeCheck.DesignMode
				&& column.DisplayFormat.FormatType == FormatType.Numeric)
			{
				column.OptionsFilter.AutoFilterCondition = AutoFilterCondition.Equals;
			}
		}

		/// <summary>
		/// Aktualizacja opisów kolumn podczas grupowania
		/// </summary>
		protected void UpdateColumnsGroupCaptions()
		{
			if (DesignModeCheck.DesignMode) return;

			// Grouped columns are usually hidden, so they get a second loop. A column in both
			// lists is handled twice; the second call returns early because its caption already
			// equals CustomizationCaption.
			foreach(var c in VisibleColumns)
			{
				UpdateColumnGroupCaption(c);
			}
			foreach (var c in GroupedColumns)
			{
				UpdateColumnGroupCaption(c);
			}
		}

		/// <summary>
		/// Aktualizacja opisu kolumny podczas grupowania
		/// </summary>
		protected void UpdateColumnGroupCaption(GridColumn column)
		{
			var column_ = column as OpGridColumn;

			// Columns that are not OpGridColumn make column_ null, so the null-conditional
			// comparison is not true and the method returns.
			if (DesignModeCheck.DesignMode || column_?.UseCustomizationCaptionAsGroupCaption != true)
				return;

			// When the column is ungrouped, the caption saved in Tag is restored. Example: a
			// column captioned "Amount" with CustomizationCaption "Gross amount" shows "Gross
			// amount" while grouped and "Amount" again afterwards.
			if (column.GroupIndex == -1)
			{
				if (column.Tag != null)
				{
					column.Caption = column.Tag.ToString();
				}
			}
			else
			{
				if (string.IsNullOrEmpty(column_.CustomizationCaption))
					return;

				var caption = column.GetCaption();

				// Prevents a repeated call from overwriting Tag with the customization caption,
				// which would lose the caption to restore.
				if (caption == column.CustomizationCaption)
					return;

				column.Tag = caption;
				column.Caption = column.CustomizationCaption;
			}
		}


		protected override void UpdateEditorProperties(BaseEdit editor)
		{
			// Only editors shown in the filter row are wrapped in an update batch and get the date
			// settings.
			if(IsFilterRow(FocusedRowHandle))
			{
				// BeginUpdate batches the property changes; the finally block keeps the update
				// count balanced even if the base call throws.
				editor.Properties.BeginUpdate();
				try
				{
					base.UpdateEditorProperties(editor);

					ConfigureDateEditForFilter(editor);
				}
				finally
				{
					editor.Properties.EndUpdate();
				}
			}
			else
			{
				base.UpdateEditorProperties(editor);
			}
		}

		private static void ConfigureDateEditForFilter(BaseEdit editor)
		{
			// Editors other than DateEdit pass through unchanged. A filter-row date edit gets an
			// advancing-caret mask, a null NullDate and the default change-firing mode.
			DateEdit dateEdit = editor as DateEdit;
			if(dateEdit != null)
			{
				dateEdit.Properties.Mask.MaskType = MaskType.DateTimeAdvancingCaret;
				dateEdit.Properties.NullDate = null;
				dateEdit.Properties.EditValueChangedFiringMode = EditValueChangedFiringMode.Default;
			}
		}

		/// <summary>
		/// Custom items are always added first, and they are disabled when the view is ReadOnly.
		/// DisableDefaultMenu suppresses only the built-in items that follow them.
		/// </summary>
		protected virtual void AddRowMenuItems(DevExpress.Utils.Menu.DXMenuItemCollection menuItems, int rowHandle)
		{
			var customMenuItems = GetCustomMenuItems();

			if (customMenuItems.Count > 0)
			{
				// BeginGroup draws a separator only when some item already precedes the first
				// custom item.
				customMenuItems[0].BeginGroup = (menuItems.Count > 0);
				foreach(DXMenuItem item in customMenuItems)
				{
						if (ReadOnly)
						{
							item.Enabled = false;
						}
					menuItems.Add(item);
				}
			}

			if (OptionsMenu.DisableDefaultMenu)
				return;

			// The serial mail item appears only while clickSuppressed is set. Like the copy items,
			// it is enabled only when the view has rows.
			if(clickSuppressed)
				menuItems.Add(GetMailSerialSendingMenuItem().SetEnabled(RowCount > 0));
			menuItems.Add(GetCopyCellMenuItem().SetEnabled(RowCount>0));
			menuItems.Add(GetCopyRowMenuItem().SetEnabled(RowCount>0));

			// The selection items exist only in checkbox multi-select mode. Each has its own
			// OptionsMenu switch, and each is enabled only when multi-selection is on and the
			// checkbox column is editable.
			if (OptionsSelection.CheckBoxMultiSelect)
			{
				DevExpress.Utils.Menu.DXPopupMenu m = new DevExpress.Utils.Menu.DXPopupMenu();
				// A temporary collection gathers the selection items so a separator can be set on
				// the first one. They are then added flat to menuItems, not as a submenu.
				DevExpress.Utils.Menu.DXMenuItemCollection subMenuItems = new DXMenuItemCollection(m);

				if (OptionsMenu.AllowSingleSelection)
				{
					subMenuItems.Add(GetAddToSelectionMenuItem().SetEnabled(MultiSelectionEnabled && AllowEditCheckboxColumn));
				}

				if (OptionsMenu.AllowSelectAll)
				{
					subMenuItems.Add(GetSelectAllMenuItem().SetEnabled(MultiSelectionEnabled && AllowEditCheckboxColumn));
				}

				if (OptionsMenu.AllowInvertSelection)
				{
					subMenuItems.Add(GetInvertSelectionMenuItem().SetEnabled(MultiSelectionEnabled && AllowEditCheckboxColumn));
				}

                if (OptionsMenu.AllowUnselectAll)
                {
                    subMenuItems.Add(GetUnselectAllMenuItem().SetEnabled(MultiSelectionEnabled && AllowEditCheckboxColumn));
                }

				if (subMenuItems.Count > 0)
				{
					subMenuItems[0].BeginGroup = (menuItems.Count > 0);
					foreach (DXMenuItem item in subMenuItems)
					{
						menuItems.Add(item);
					}
				}
			}
			
			// Expand and collapse of details are offered only on the root-level view in master
			// mode.
			if(OptionsDetail.EnableMasterViewMode && LevelNode != null && LevelNode.IsRootLevel)
			{
				menuItems.Add(GetExpandAllDetailsMenuItem());
				menuItems.Add(GetCollapseAllDetailsMenuItem());
			}
		}
		
		public override void BeginDataUpdate()
		{
			// The check runs only when every sort entry is a group column and the view was not
			// grouped before. Example: grouping by two columns with no extra sort gives GroupCount
			// 2 and SortInfo.Count 2, so the check runs.
			if ((GroupCount > 0) && (SortInfo.Count == GroupCount) && (GetWasGrouped() == false))
			{
				bool sortedByColumns = false;
				foreach (GridColumnSortInfo sortInfo in SortInfo)
				{
					// Reads the non-public GridColumn field sortedBeforeGrouping by name through
					// ReflectionHelper and unboxes it as bool.
					bool sortedBeforeGrouping = (bool)ReflectionHelper.GetFieldInfo(typeof(GridColumn), "sortedBeforeGrouping").GetValue(sortInfo.Column);
					if (sortedBeforeGrouping)
					{
						sortedByColumns = true;
						break;
					}
				}

				if (!sortedByColumns)
				{
					// Sets restoreSortAfterUpdate so that EndDataUpdateCore raises the matching
					// SelectionChanged.
					RaiseSelectionChanging(true);
					restoreSortAfterUpdate = true;
				}
			}

			base.BeginDataUpdate();
		}

		protected override void EndDataUpdateCore(bool sortOnly)
		{
            // The base finishes reorganising the data first, so listeners get SelectionChanged
            // afterwards. The flag is then reset so a later update does not raise it again.
            base.EndDataUpdateCore(sortOnly);
			if (restoreSortAfterUpdate)
			{
				RaiseSelectionChanged(true);
				restoreSortAfterUpdate = false;
			}
		}

		protected void CheckLastVisibleColumn()
		{
			// Both checks do nothing without a behavior handler, or while that handler suppresses
			// sorting.
			if ((behaviorHandler != null) && (behaviorHandler.IsSortSuppressed() == false))
			{
				behaviorHandler.HideReallyVisibleColumn();
			}
		}

		protected void CheckAllowGroup()
		{
			if ((behaviorHandler != null) && (behaviorHandler.IsSortSuppressed() == false))
			{
				behaviorHandler.UpdateGroupingState();
			}
		}

		protected void ExpandAllDetails()
		{
			BeginUpdate();
			try
			{
				// Data row handles run from 0 to DataRowCount - 1, so the loop index is used
				// directly as a row handle. BeginUpdate and EndUpdate keep the grid from
				// repainting for each row.
				int numRows = DataRowCount; 
		
				for (int i = 0; i < numRows; i++) 
					SetMasterRowExpanded(i, true);
			}
			finally
			{
				EndUpdate();
			}
		}

		public virtual void CopyCurrentCellToClipboard()
		{
			// The clipboard export bracket surrounds only the text read. The finally block ends it
			// even if reading throws.
			behaviorHandler?.BeginClipboardExport();

			string t;
			try
			{
				t = this.GetFocusedDisplayText();
			}
			finally
			{
				behaviorHandler?.EndClipboardExport();
			}

			Clipboard.SetDataObject(t);
		}

		protected void SendSerialMail(MailSerialSendTypeEventArgs e)
		{
			RaiseMailSerialSendType(e);
		}

		public void CopyCurrentRowToClipboard()
		{
			// With no valid focused row (for example an empty view), the clipboard is left
			// untouched.
			if (IsValidRowHandle(FocusedRowHandle))
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();

				behaviorHandler?.BeginClipboardExport();

				try
				{
					// Goes through the GetDataRowText override below, which strips the tabs left
					// by the checkbox column.
					GetDataRowText(sb, FocusedRowHandle);
				}
				finally
				{
					behaviorHandler?.EndClipboardExport();
				}
				Clipboard.SetDataObject(sb.ToString());
			}
		}

		protected void CopyTotalSummaryToClipboard(DevExpress.XtraGrid.Columns.GridColumn column)
		{
			Clipboard.SetDataObject(GetColumnSummaryText(column));
		}

		protected void CopyAllTotalSummariesToClipboard()
		{
			Clipboard.SetDataObject(CalcAllColumnsSummary());
		}

		// The summary menu's "copy all summaries" text.
		private string CalcAllColumnsSummary()
		{
			// Joins the summary texts of the visible columns with tabs, in visible order, skipping
			// the checkbox column. A tab is written only between entries. Example: columns
			// [checkbox, Amount, Count] give "<Amount summary>\t<Count summary>"; with no columns
			// the result is "".
			var sb = new System.Text.StringBuilder();
			bool isFirst = true;
			for(int i=0; i < VisibleColumns.Count; i++)
			{
				if (IsCheckBoxColumn(VisibleColumns[i]))
					continue;

				if (isFirst == false)
				{
					sb.Append("\t");
				}
				else
				{
					isFirst = false;
				}
				sb.Append(GetColumnSummaryText(VisibleColumns[i]));
			}
			return sb.ToString();
		}

		protected void CopyGroupSummaryToClipboard(int rowHandle, DevExpress.XtraGrid.Columns.GridColumn column)
		{
			Clipboard.SetDataObject(GetGroupRowSummaryText(rowHandle, column));
		}

		protected void CopyGroupSummariesToClipboard(int rowHandle)
		{
			// Same joining rule as CalcAllColumnsSummary, but uses the group row's summary for
			// each column.
			var sb = new System.Text.StringBuilder();
			bool isFirst = true;
			for(int i=0; i < VisibleColumns.Count; i++)
			{
				if (IsCheckBoxColumn(VisibleColumns[i]))
					continue;

				if (isFirst == false)
				{
					sb.Append("\t");
				}
				else
				{
					isFirst = false;
				}
				sb.Append(GetGroupRowSummaryText(rowHandle, VisibleColumns[i]));
			}
			Clipboard.SetDataObject(sb.ToString());
		}

		protected override CriteriaOperator CreateAutoFilterCriterion(GridColumn column, AutoFilterCondition condition, object _value, string strVal)
		{
			// Unlike most overrides here, there is no null check, so behaviorHandler must be set
			// before the auto-filter row builds criteria.
			return behaviorHandler.CreateAutoFilterCriterionWithSeparators(column, condition, _value, strVal);
		}

		protected override GridColumnCollection CreateColumnCollection()
		{
			return new OpGridColumnCollection(this);
		}

		protected override ScrollInfo CreateScrollInfo()
		{
			return new OpScrollInfo(this);
		}

		/// <summary>
		/// Lookup views get the stock controller. Otherwise ServerMode gives
		/// ServerModeSortDataController and RegularNoCurrencyManager gives
		/// SummarySortGridController. Any other requireDataControllerType value gives
		/// GridSummaryDataController.
		/// </summary>
		protected override BaseGridController CreateDataController()
		{
			BaseGridController dataController;

			if (IsLookupView)
			{
				dataController = base.CreateDataController();
			}
			else
			{
				if (requireDataControllerType == DataControllerType.ServerMode)
				{
					dataController = new ServerMode.ServerModeSortDataController();
				}
				else
				{
					if (requireDataControllerType == DataControllerType.RegularNoCurrencyManager)
					{
						dataController = new App.GridSorting.SummarySortGridController();
					}
					else
					{
						dataController = new GridSummaryControllers.GridSummaryDataController();
					}
				}
			}

			// The wrapper is rebuilt for every controller created, replacing the previous one in
			// dataControllerWrapper.
			dataControllerWrapper = new App.GridData.DevExpressListDataController(dataController);

			return dataController;
		}
		
		protected override void SetupDataController()
		{
			base.SetupDataController();

			if (DataController != null)
			{
				// These subscriptions must mirror the removals in DestroyDataController, or
				// handlers would pile up on a controller across rebuilds.
				DataController.BeforeListChanged += OnDataBeforeListChangedInternal;
				DataController.ListChanged += OnDataListChangedInternal;

				var summaryController = DataController as GridSummaryControllers.GridSummaryDataController;
				// Only a GridSummaryDataController, or a subclass of it, forwards filter-summary
				// requests to RaiseFilterSummary.
				if (summaryController != null)
				{
					summaryController.AddFilterSummaryHandler(OnFilterSummaryRequested);
				}
			}
		}

		protected override void DestroyDataController()
		{
			if (DataController != null)
			{
				DataController.BeforeListChanged -= OnDataBeforeListChangedInternal;
				DataController.ListChanged -= OnDataListChangedInternal;

				var summaryController = DataController as GridSummaryControllers.GridSummaryDataController;
				if (summaryController != null)
				{
					summaryController.RemoveFilterSummaryHandler(OnFilterSummaryRequested);
				}
			}

			base.DestroyDataController();
		}

		private void OnDataListChangedInternal(object sender, ListChangedEventArgs e)
		{
			// Pairs with OnDataBeforeListChangedInternal, so the update depth stays raised only
			// while a list change is processed. This relies on each BeforeListChanged being
			// followed by ListChanged.
			DecrementUpdateDepth();
		}

		private void OnDataBeforeListChangedInternal(object sender, ListChangedEventArgs e)
		{
			IncrementUpdateDepth();
		}

		private void OnFilterSummaryRequested(object sender, OpGridFilterSummaryEventArgs e)
		{
			RaiseFilterSummary(e);
		}

		protected override BaseViewPrintInfo CreatePrintInfoInstance(PrintInfoArgs args)
		{
			return new OpGridBaseViewPrintInfo(args);
		}

		protected override bool CanIncrementalSearch(DevExpress.XtraGrid.Columns.GridColumn column)
		{
			// Incremental search is allowed only on columns the behavior handler allows
			// interaction with.
			return behaviorHandler.AllowColumnInteraction(column);
		}

		protected override bool DoIncrementalSearch(string text)
		{
			// When the handler declines, the method reports true without running the base search,
			// and EndIncrementalSearch is called only after a search that really started.
			bool customCanIncrementalSearch = behaviorHandler.TryStartIncrementalSearch(text);
			if (!customCanIncrementalSearch)
			{
				return true;
			}

			bool result = base.DoIncrementalSearch(text);

			behaviorHandler.EndIncrementalSearch(text);

			return result;
		}

		protected override bool GetDataRowText(System.Text.StringBuilder sb, int rowHandle)
		{
			bool result = base.GetDataRowText(sb, rowHandle);
				
			// In checkbox mode the checkbox column leaves a leading tab on the first line and
			// after each newline. Example: "\tA\tB\n\tC" becomes "A\tB\nC"; other tabs stay.
			if (OptionsSelection.CheckBoxMultiSelect)
			{
				if (sb.Length > 0)
				{
					if (sb[0] == '\t') // zdarzają się, usuwamy
					{
						sb.Remove(0, 1);
					}
					sb.Replace("\n\t", "\n"); // zdarzają się, usuwamy
				}
			}
			return result;
		}
		
		public override DataRow GetDataRow(int rowHandle)
		{
			// Rows that already are DataRow objects are returned directly; anything else goes to
			// the base lookup.
			object row = GetRow(rowHandle);
			DataRow rowDataRow = row as DataRow;
			if (rowDataRow != null)
				return rowDataRow;

			return base.GetDataRow(rowHandle);
		}

		/// <summary>
		/// Zwraca wiersz z datasource (bez informacji o Groupowaniu itp.)
		/// </summary>
		/// <param name="listSourceRowIndex"></param>
		/// <returns></returns>
		public DataRow GetListSourceDataRow(int listSourceRowIndex)
		{
			// Converts the data source index to a row handle first, because GetDataRow works on
			// handles.
			var rowHandle = GetRowHandle(listSourceRowIndex);
			return GetDataRow(rowHandle);
		}

		public object GetListSourceRow(int listSourceRowIndex)
		{
			var rowHandle = GetRowHandle(listSourceRowIndex);
			return GetRow(rowHandle);
		}

		protected override RepositoryItem GetFilterRowRepositoryItem(GridColumn column, RepositoryItem current)
		{
			RepositoryItem result = current;

			// The checkbox column's filter cell becomes a clear-filter button, but only when its
			// editor is an OpCheckBoxRepositoryItem. Time span and date editors keep their own
			// editor; every other column goes through the base.
			if(IsCheckBoxColumn(column))
			{
				if (current is OpCheckBoxRepositoryItem)
				{
					var filterRowEditor = CreateClearFilterButtonEdit();
					result = filterRowEditor;
				}
			}
			else if(!(current is OpTimeSpanEditRepositoryItem) && !(current is OpDateEditRepositoryItem))
			{
				result = base.GetFilterRowRepositoryItem(column, current);
			}
			return result;
		}

		private OpButtonEditRepositoryItem CreateClearFilterButtonEdit()
		{
			var filterRowEditor = new OpButtonEditRepositoryItem();

			filterRowEditor.TextEditStyle = TextEditStyles.DisableTextEditor;
			// A new button edit item has one default button. The field keeps a reference to the
			// most recently created one, so its Enabled state can be changed later.
			clearButton = filterRowEditor.Buttons[0];
			clearButton.Kind = ButtonPredefines.Glyph;
			clearButton.Image = ResourceManager.GetImage("Czysc16").Resize(10, 10);
			clearButton.ToolTip = OpGridViewResources.ClearFilter;
			clearButton.IsDefaultButton = true;
			// Enabled is computed once here, from the filter and selection state at creation time.
			clearButton.Enabled = HasActiveFilterOrSelection();
			
			filterRowEditor.ButtonClick += OnColumnFilterClearButtonClick;

			return filterRowEditor;
		}

		protected override DevExpress.Utils.ToolTipControlInfo GetToolTipObjectInfoCore(DevExpress.Utils.Drawing.GraphicsCache cache, System.Drawing.Point p)
		{
			var toolTipControlInfo = base.GetToolTipObjectInfoCore(cache, p);

			if (behaviorHandler != null)
			{
				var info = this.GetHintObjectInfo() as GridHitInfo;
				// After the base builds the tooltip, the handler may replace it for column headers
				// through the ref argument.
				behaviorHandler.ProvideHeaderToolTip(ref toolTipControlInfo, info);
			}

			return toolTipControlInfo;
		}

		protected override string GetGroupRowDisplayText(int rowHandle, DevExpress.XtraGrid.Columns.GridColumn column, object value, FormatInfo format)
		{
			var groupRowDisplayText = base.GetGroupRowDisplayText(rowHandle, column, value, format);

			if (behaviorHandler != null)
			{
				// Group row text is passed through the handler's export display-text conversion.
				groupRowDisplayText = behaviorHandler.GetDisplayTextForExport(groupRowDisplayText);
			}

			return groupRowDisplayText;
		}

		protected override string GetGroupRowDisplayText(int rowHandle, bool fullText, out string groupValueDisplayText)
		{
			// The handler's day-name adjustment runs before the base formats the group row text.
			behaviorHandler?.FixPolishDayNames();

			return base.GetGroupRowDisplayText(rowHandle, fullText, out groupValueDisplayText);
		}

		protected int GetRowVisibleIndex(object row)
		{
			// Maps the row object to a data source index, then to a row handle, then to a visible
			// index.
			int lsIndex = DataController.FindRowByRowValue(row);
			int rowHandle = GetRowHandle(lsIndex);
			return GetVisibleIndex(rowHandle);
		}

		protected object GetRowByVisibleIndex(int visibleIndex)
		{
			int rowHandle = GetVisibleRowHandle(visibleIndex);
			return GetRow(rowHandle);

		}

		protected override AppearanceObject GetRowCellStyle(int rowHandle, GridColumn column, GridRowCellState state, AppearanceObject appearance)
		{
			AppearanceObject result = base.GetRowCellStyle(rowHandle, column, state, appearance);

			// User column styles are applied on top of the base appearance object that is
			// returned.
			ApplyUserColumnStyle(rowHandle, column, result);

			return result;
		}
		
		protected object[] GetSelectedKeys(bool sort)
		{
			// Unsorted mode uses selectedRowHandles itself; sorted mode uses an ascending copy
			// ordered by row handle.
			var list = (sort == false) ? selectedRowHandles : selectedRowHandles.OrderBy(x => x).ToList();
			var result = new object[list.Count];
			
			var clientDataSource = this.GridControl.DataSource as ClientModeGridDataAdapter;
			if (clientDataSource != null)
			{
				for (int i = 0; i < list.Count; i++)
				{
					// With a client-mode adapter each selected item is cast to DataRow, which
					// throws if an item is not a DataRow. The key then comes from the adapter.
					var row = (DataRow)GetItem(list[i]);
					result[i] = clientDataSource.GetRowKey(row);
				}
			}
			else
			{
				for (int i = 0; i < list.Count; i++)
				{
					result[i] = GetRowKey(list[i]);
				}
			}
			return result;
		}

		protected object[] GetSelectedItems(bool sort)
		{
			// Unlike GetSelectedKeys, the handle ordering here comes from
			// GetSortedSelectedRowHandles.
			var list = GetSortedSelectedRowHandles(sort);
			var result = new object[list.Count];

            for (int i = 0; i < list.Count; i++)
            {
                result[i] = GetItem(list[i]);
            }

			return result;
		}
		
		public bool IsCheckBoxColumn(GridColumn column)
		{
			// The checkbox column is recognised only by its field name; a null column yields
			// false.
			return column != null && column.FieldName == "CheckBoxMultiSelect";
		}

		protected override void OnActiveFilterChanged(object sender, EventArgs e)
		{
            // Does nothing while the behavior handler restores a layout. Otherwise it clears
            // checkbox selections, raises SelectionChanging, and runs the base filter change with
            // the update depth raised. It then raises SelectionChanged and refreshes summaries and
            // the select-all button.
            if (behaviorHandler == null || behaviorHandler.IsRestoringLayout() == false)
            {
                filterChanging = true;

                if (OptionsSelection.CheckBoxMultiSelect)
                {
                    ClearSelectedRows();
                }

                RaiseSelectionChanging(false);
                IncrementUpdateDepth();

                base.OnActiveFilterChanged(sender, e);

                DecrementUpdateDepth();
                RaiseSelectionChanged(false);

                filterChanging = false;

                RefreshSummaries();

                UpdateSelectAllButton();
            }
		}

        protected override void OnBeforeSorting()
        {
            // Skipped during layout restore. Selection notifications are raised only when the view
            // was not grouped and the data source is not changing.
            if (behaviorHandler == null || behaviorHandler.IsRestoringLayout() == false)
            {
                isSorting = true;
				
				if(GetWasGrouped() == false && !IsDataSourceChanging)
				{
					RaiseSelectionChanging(true);
				}


                base.OnBeforeSorting();
            }
        }

        protected override void OnAfterSorting()
        {
            if (behaviorHandler == null || behaviorHandler.IsRestoringLayout() == false)
            {
                // Mirrors OnBeforeSorting: SelectionChanged is raised after the base sort, and
                // isSorting stays true between the two calls.
                base.OnAfterSorting();
				
				if(GetWasGrouped() == false && !IsDataSourceChanging)
				{
					RaiseSelectionChanged(true);
				}

                isSorting = false;
            }
        }

        protected override bool OnAllowSerializationProperty(OptionsLayoutBase options, string propertyName, int id)
        {
            bool result = false;
            // When the handler's TryGetLayoutProperty returns true, its answer decides; otherwise
            // the base decides.
            if (behaviorHandler != null && behaviorHandler.TryGetLayoutProperty(options, propertyName, out result))
            {
                return result;
            }
            return base.OnAllowSerializationProperty(options, propertyName, id);
        }

        protected override void OnResetSerializationProperties(OptionsLayoutBase options)
        {
            // The handler receives the base reset as a callback. With no handler, the
            // null-conditional call means nothing is reset.
            behaviorHandler?.ApplyLayoutPreservingAutoFilter(options, base.OnResetSerializationProperties);
        }
    }
}
