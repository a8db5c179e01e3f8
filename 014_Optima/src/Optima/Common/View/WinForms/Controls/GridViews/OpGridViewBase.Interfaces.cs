/*
 * Implements the interface members of this partial grid view, mostly by forwarding to the GridView
 * base API or to the shared behaviorHandler controller. Editable-viewer members use boxed int row
 * handles as items, so GetItemByIndex and FocusedItem pass row handles through unchanged. Detail
 * refresh can be deferred: while the cursorOverGrid flag is set, RefreshDetails only records a
 * pending refresh, and ApplyPendingDetailsRefresh runs it later by collapsing and re-expanding
 * master rows while restoring focus. Printing, export, layout, update suspension and sorting all
 * call behaviorHandler, which must already be assigned because most of those paths use it without
 * a null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using Optima.Common.View.WinForms.Settings.SettingItems;
using Optima.Common.View.WinForms.Properties;
using AutoScroll;
using CheckboxGrid;
using RowSelection;
using DataViewerCore;
using Grid.Models;
using GroupKeeping;
using GridViewBehaviors;
using GridViewContracts;
using PartialSummaryViews;
using IGroupKeepingSource = GroupKeeping.IGroupKeepingSource;
using IRowSelectionViewer = RowSelection.IRowSelectionViewer;
namespace Optima.Common.View.WinForms.Controls.GridViews
{
    /// <summary>
    /// Bazowy grid view dla mechanizmu data binding.
    /// </summary>
    public abstract partial class OpGridViewBase : GridView, IServerModeListDataViewer, IListDataViewer, IDataViewer, IMasterViewer, IDetailViewer, IRowSelectionViewer, ISelectionDataViewer, IGroupKeepingSource, IPartialSummaryViewer, ISummaryHost, IMultiSelectionDataViewer, IEditableDataViewer, IListItemManipulationDataViewer, ISuspendUpdate, ICustomMenuItemsControl, ICheckboxGridView, IGridViewFacade, IExportableComponent, IChangeableDisplayMode, ICustomizableUnboundListViewer, IAutoScrollable
    {
        #region IEditableDataViewer implementation

        /// <summary>
        /// The item exchanged with callers is the row handle itself; the setter ignores any value
        /// that is not a boxed int, so focus stays unchanged.
        /// </summary>
        object IEditableDataViewer.FocusedItem
        {
            get { return FocusedRowHandle; }
            set
            {
                if (value is int)
                {
                    FocusedRowHandle = (int)value;
                }
            }
        }

        /// <summary>
        /// Row locking is not supported here: the getter always returns false and the setter
        /// discards the value.
        /// </summary>
        bool IEditableDataViewer.IsLockedCurrentRowEditning
        {
            get { return false; }
            set { }
        }

        IListColumn IEditableDataViewer.FocusedColumn
        {
            // The as-cast means a focused column that is a plain GridColumn comes back as null.
            get { return FocusedColumn as OpGridColumn; }
            set
            {
                if (value is OpGridColumn)
                {
                    FocusedColumn = (OpGridColumn)value;
                }
            }
        }

        /// <summary>
        /// Item must be a boxed int row handle; unlike the neighbouring members there is no type
        /// check, so any other value throws InvalidCastException.
        /// </summary>
        object IEditableDataViewer.GetDataSourceItem(object item)
        {
            return GetRow((int)item);
        }

        /// <summary>
        /// Writes nothing unless the item is an int row handle and the column is an OpGridColumn;
        /// other combinations are silently ignored.
        /// </summary>
        void IEditableDataViewer.SetCellValue(object item, IListColumn column, object value)
        {
            if (item is int && column is OpGridColumn)
            {
                SetRowCellValue((int)item, (OpGridColumn)column, value);
            }
        }

        /// <summary>
        /// Returns null both for a genuinely null cell and for an item or column of the wrong type,
        /// so callers cannot tell the two apart.
        /// </summary>
        object IEditableDataViewer.GetCellValue(object item, IListColumn column)
        {
            if (item is int && column is OpGridColumn)
            {
                return GetRowCellValue((int)item, (OpGridColumn)column);
            }
            return null;
        }

        object IEditableDataViewer.GetCellValue(object item, string fieldName)
        {
            if (item is int)
            {
                return GetRowCellValue((int)item, fieldName);
            }
            return null;
        }

        /// <summary>
        /// Errors are only attached to OpGridColumn instances; any other IListColumn is ignored
        /// without error.
        /// </summary>
        void IEditableDataViewer.SetColumnError(IListColumn column, string errorText, ErrorType errorType)
        {
            if (column is OpGridColumn)
            {
                this.SetColumnError((OpGridColumn)column, errorText, errorType);
            }
        }

        void IEditableDataViewer.SetColumnError(IListColumn column, string errorText)
        {
            if (column is OpGridColumn)
            {
                this.SetColumnError((OpGridColumn)column, errorText);
            }
        }

        /// <summary>
        /// Exposes the data controller's underlying list, indexed by data source index rather than
        /// by row handle.
        /// </summary>
        System.Collections.IList IEditableDataViewer.ListSource
        {
            get { return this.DataController.ListSource; }
        }

        int IEditableDataViewer.FocusedItemIndex
        {
            get { return FocusedRowHandle; }
        }

        /// <summary>
        /// Index and item are the same value here, because items are row handles; this keeps the
        /// int checks in the other members satisfied.
        /// </summary>
        object IEditableDataViewer.GetItemByIndex(int index)
        {
            return index;
        }

        /// <summary>
        /// Reads by data source index, not row handle, so it is unaffected by sorting, grouping or
        /// filtering.
        /// </summary>
        object IEditableDataViewer.GetDataSourceColumnValue(int dataSourceIndex, string fieldName)
        {
            return DataController.GetListSourceRowValue(dataSourceIndex, fieldName);
        }

        string IEditableDataViewer.GetColumnError(IListColumn column)
        {
            if (column is OpGridColumn)
            {
                return this.GetColumnError((OpGridColumn)column);
            }
            return null;
        }

        void IEditableDataViewer.StartEditing()
        {
            ShowEditor();
        }

        void IEditableDataViewer.SetFocusedItemModified()
        {
            this.SetFocusedRowModifiedCore(true);
        }

        /// <summary>
        /// Only the whole row is refreshed; the column and refreshEditor arguments are not used.
        /// </summary>
        void IEditableDataViewer.Refresh(object item, IListColumn column, bool refreshEditor)
        {
            RefreshRow((int)item);
        }

        void IEditableDataViewer.MoveFocusedColumn(int direction)
        {
        }

        #endregion

        #region IMasterViewer implementation

        /// <summary>
        /// Counts child level nodes whose template implements IDetailViewer; other level templates
        /// are skipped, so the result always equals DetailViews.Length.
        /// </summary>
        [Browsable(false)]
        public int RelationCount
        {
            get
            {
                int count = 0;
                foreach (GridLevelNode node in LevelNode.Nodes)
                {
                    if (node.LevelTemplate is IDetailViewer)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        [Browsable(false)]
        public IDetailViewer[] DetailViews
        {
            get
            {
                List<IDetailViewer> views = new List<IDetailViewer>();
                foreach (GridLevelNode node in LevelNode.Nodes)
                {
                    if (node.LevelTemplate is IDetailViewer)
                    {
                        views.Add(node.LevelTemplate as IDetailViewer);
                    }
                }
                return views.ToArray();
            }
        }

        /// <summary>
        /// While detail refresh is suspended, the request is only remembered;
        /// ApplyPendingDetailsRefresh performs it once later, however many requests arrived in
        /// between.
        /// </summary>
        public void RefreshDetails()
        {
            if (IsDetailRefreshSuspended())
            {
                detailsRefreshPending = true;
            }
            else
            {
                RefreshDetailsKeepingFocus();
            }
        }

        /// <summary>
        /// Recreates expanded details and restores focus afterwards. If a detail view has focus,
        /// its master row handle, focused row and level name are captured first; for example, focus
        /// on detail row 5 under master row 3 in relation "Orders" ends with master row 3 focused
        /// and the "Orders" detail refocused at row 5.
        /// </summary>
        private void RefreshDetailsKeepingFocus()
        {
            int expandedMasterRowHandle = FocusedRowHandle;
            int? expandedDetailRowHandle = null;
            string relation = "";
            // The default is the master view's own focused row; it is replaced only when the
            // focused view is a detail ColumnView.
            if (GridControl != null && GridControl.FocusedView != null && GridControl.FocusedView.IsDetailView && GridControl.FocusedView is ColumnView)
            {
                expandedMasterRowHandle = GridControl.FocusedView.SourceRowHandle;
                expandedDetailRowHandle = ((ColumnView)GridControl.FocusedView).FocusedRowHandle;
                relation = GridControl.FocusedView.LevelName;
            }
            // BeginUpdate/EndUpdate batch the collapse and expand calls so the view repaints once
            // rather than once per row.
            BeginUpdate();
            for (int i = 0; i < RowCount; i++)
            {
                // Collapsing then re-expanding forces each open detail to be rebuilt; rows that
                // were collapsed stay collapsed.
                if (this.GetMasterRowExpanded(i))
                {
                    this.CollapseDetails(i);
                    this.ExpandMasterRow(i);
                }
            }
            EndUpdate();
            FocusedRowHandle = expandedMasterRowHandle;
            if (expandedDetailRowHandle != null)
            {
                // The relation name is turned back into an index for this master row, because
                // detail views are looked up by index.
                var detailView = GetDetailView(expandedMasterRowHandle, GetRelationIndex(expandedMasterRowHandle, relation)) as ColumnView;
                if (detailView != null)
                {
                    detailView.Focus();
                    detailView.FocusedRowHandle = expandedDetailRowHandle.Value;
                }
            }
        }

        /// <summary>
        /// Suspension is tied to the cursorOverGrid field, so any code setting that field also
        /// switches deferral on or off.
        /// </summary>
        internal bool IsDetailRefreshSuspended()
        {
            return cursorOverGrid;
        }

        internal void SetDetailRefreshSuspended(bool value)
        {
            cursorOverGrid = value;
        }

        /// <summary>
        /// Clears the flag before refreshing, so one deferred request produces exactly one refresh.
        /// </summary>
        internal void ApplyPendingDetailsRefresh()
        {
            if (detailsRefreshPending)
            {
                detailsRefreshPending = false;
                RefreshDetailsKeepingFocus();
            }
        }

        #endregion

        #region IDetailViewer implementation

        [Browsable(false)]
        public string RelationName
        {
            // The relation name is the level name this view is registered under in the grid
            // control.
            get { return LevelName; }
        }

        #endregion

        #region IGridViewFacade implementation

        bool IGridViewFacade.AllowColumnCustomization
        {
            get { return this.OptionsCustomization.AllowColumnCustomization; }
            set { this.OptionsCustomization.AllowColumnCustomization = value; }
        }

        bool IGridViewFacade.AllowSortByFirstColumnWhenNoSorting
        {
            get { return this.OptionsBehavior.SortByFirstColumnWhenNoSorting; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string GridLayout
        {
            // Layout is stored and restored by behaviorHandler rather than by the view directly.
            get { return behaviorHandler.GetGridLayoutFromView(); }
            set { behaviorHandler.SetGridLayout(value); }
        }

        GridViewController IGridViewFacade.Handler
        {
            get { return behaviorHandler; }
        }

        string IGridViewFacade.IncrementalText
        {
            get { return IncrementalText; }
            set { IncrementalText = value; }
        }

        bool IGridViewFacade.IsInitialized
        {
            get { return IsInitialized; }
        }

        bool IGridViewFacade.IsLookupView
        {
            get { return base.IsLookupView; }
        }

        bool IGridViewFacade.LayoutStoreSortInfo
        {
            get { return OptionsLayout.StoreSortInfo; }
        }

        bool IGridViewFacade.ViewShowAutoFilterRow
        {
            get { return OptionsView.ShowAutoFilterRow; }
            set { OptionsView.ShowAutoFilterRow = value; }
        }

        bool IGridViewFacade.LayoutStoreShowAutoFilterRow
        {
            get { return OptionsLayout.StoreShowAutoFilterRow; }
        }

        ViewFilter IGridViewFacade.LastValidFilter
        {
            set { LastValidFilter = value; }
        }

        object IGridViewFacade.SortData
        {
            get { return SortData; }
        }

        GridViewInfo IGridViewFacade.ViewInfo
        {
            get { return ViewInfo; }
        }

        /// <summary>
        /// Setting this writes the editModeActive field; there is no getter.
        /// </summary>
        bool IGridViewFacade.ImmitateLevelDefault
        {
            set { editModeActive = value; }
        }

        /// <summary>
        /// Metoda ustawia dostępność możliwości konfiguracji widoku dla użytkowników posiadających prawo do zmiany ustawień.
        /// Domyślnie możliwośc konfiguracji jest dostępna wszystkim użytkownikom.
        /// </summary>
        /// <param name="canChoose"></param>
        public void ApplyColumnChoiceSetting(bool canChoose)
        {
            // The null check lets this run before behaviorHandler exists; in that case the setting
            // is silently dropped.
            if (behaviorHandler != null)
            {
                behaviorHandler.SetAllowColumnCustomization(canChoose);
            }
        }

        CriteriaOperator IGridViewFacade.CreateAutoFilterCriterion(GridColumn column, AutoFilterCondition condition, object val, string strVal)
        {
            return CreateAutoFilterCriterion(column, condition, val, strVal);
        }

        public GridColumn CreateNewColumn()
        {
            // New columns are always OpGridColumn, which the OpGridColumn checks in the
            // editable-viewer members rely on.
            return new OpGridColumn();
        }

        void IGridViewFacade.DestroyDataController()
        {
            DestroyDataController();
        }

        void IGridViewFacade.GetDataRowText(StringBuilder sb, int rowHandle)
        {
            GetDataRowText(sb, rowHandle);
        }

        /// <summary>
        /// The column index is validated before the row, so a bad index throws even for non-data
        /// rows such as group rows. For data rows the CustomCellImage handlers fill args.Image; if
        /// none sets it, the result is whatever the args hold by default.
        /// </summary>
        public Image GetRowCellCustomImage(int rowHandle, int absoluteColumnIndex)
        {
            if (absoluteColumnIndex < 0 || absoluteColumnIndex >= Columns.Count)
            {
                throw new ArgumentOutOfRangeException("absoluteColumnIndex");
            }
            if (IsDataRow(rowHandle))
            {
                CustomCellIconEventArgs args = new CustomCellIconEventArgs(rowHandle, Columns[absoluteColumnIndex]);
                OnCustomCellImage(args);
                return args.Image;
            }
            return null;
        }

        HorzAlignment IGridViewFacade.GetRowCellDefaultAlignment(int rowHandle, GridColumn column, HorzAlignment currentAlignment)
        {
            return GetRowCellDefaultAlignment(rowHandle, column, currentAlignment);
        }

        RepositoryItem IGridViewFacade.GetRowCellRepositoryItem(int rowHandle, GridColumn column)
        {
            return GetRowCellRepositoryItem(rowHandle, column);
        }
        void IGridViewFacade.RaiseFieldNamesChanged(bool fieldNamesAdded, ICollection<string> shownFieldNames, ICollection<string> hiddenFieldNames)
        {
            RaiseFieldNamesChanged(fieldNamesAdded, shownFieldNames, hiddenFieldNames);
        }

        void IGridViewFacade.RecreateDataController()
        {
            RecreateDataController();
        }

        void IGridViewFacade.Refresh(bool refreshData)
        {
            RefreshView(refreshData);
        }

        void IGridViewFacade.RefreshAutoFilterRow()
        {
            // Refreshing the auto filter row here amounts only to updating the select-all button.
            UpdateSelectAllButton();
        }

        void IGridViewFacade.RestoreActiveFilter()
        {
            RestoreActiveFilter();
        }

        /// <summary>
        /// Acts only when the grid control exists and is hidden, has no form, or its form is
        /// hidden. It destroys the customization window and leaves the view in Normal state rather
        /// than ColumnDragging.
        /// </summary>
        void IGridViewFacade.HideColumnCustomization()
        {
            if (GridControl != null && ((!GridControl.Visible || GridControl.FindForm() == null) || !GridControl.FindForm().Visible))
            {
                DestroyCustomization();
                if (State == DevExpress.XtraGrid.Views.Grid.GridState.ColumnDragging)
                {
                    SetState(DevExpress.XtraGrid.Views.Grid.GridState.Normal);
                }
            }
        }

        /// <summary>
        /// Action before print
        /// </summary>
        public virtual void OnBeforePrint()
        {
            behaviorHandler.BeforePrint();
        }

        public virtual void OnAfterPrint()
        {
            behaviorHandler.AfterPrint();
        }

        public virtual void OnBeforeExport()
        {
            // The export hooks call behaviorHandler's PlaceholderHandlerA and PlaceholderHandlerB;
            // the view adds no logic of its own.
            behaviorHandler.PlaceholderHandlerA();
        }

        public virtual void OnAfterExport()
        {
            behaviorHandler.PlaceholderHandlerB();
        }

        void IGridViewFacade.CheckColumnSorting()
        {
            behaviorHandler.EnsureDefaultSort();
        }

        void IGridViewFacade.SynchronizeHandler(IGridViewFacade view)
        {
            // State is copied only when both views have a handler; otherwise nothing changes.
            if (behaviorHandler != null && view != null && view.Handler != null)
            {
                behaviorHandler.CopyStateFrom(view.Handler);
            }
        }

        GridColumn[] IGridViewFacade.GetReallyVisibleColumns()
        {
            // Columns are ordered by VisibleIndex. When ShowGroupedColumns is off, grouped columns
            // (GroupIndex 0 or more) are excluded; for example, visible A(0), B(1, grouped) and
            // C(2) give A, B, C with the option on and A, C with it off.
            return OptionsView.ShowGroupedColumns ? Columns.FindAll<GridColumn>(column => column.Visible).OrderBy(column => column.VisibleIndex).ToArray() : Columns.FindAll<GridColumn>(column => column.Visible && column.GroupIndex < 0).OrderBy(column => column.VisibleIndex).ToArray();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual ViewTypeVisibilityItem ViewType
        {
            get { return ViewTypeVisibilityItem.Grid; }
        }

        /// <summary>
        /// Returns a fresh list on each call, leaving out checkbox selection columns so they are
        /// never offered for customization.
        /// </summary>
        public virtual ICollection<GridColumn> CustomizableColumns
        {
            get
            {
                List<GridColumn> result = new List<GridColumn>();
                result.AddRange(Columns.FindAll<GridColumn>(IsNotCheckboxColumn));
                return result;
            }
        }

        void IGridViewFacade.SetLazyColumnVisibilitySettings(List<SettingListColumnName> settings, bool changed)
        {
            this.behaviorHandler.SetColumnSettings(settings, changed);
        }

        /// <summary>
        /// The visible-column threshold is 2 when CheckBoxMultiSelect is on and 1 otherwise. For
        /// example, with multi-select and VisibleColumns.Count of 2, a visible column counts as
        /// last and true is returned.
        /// </summary>
        public bool IsLastVisibleColumn(GridColumn column)
        {            
            return column.Visible && this.VisibleColumns.Count == (this.OptionsSelection.CheckBoxMultiSelect ? 2 : 1);
        }

        public Nullable<bool> LastVisibleColumnAllowShowHide
        {
            // Null means behaviorHandler has no saved value.
            get { return this.behaviorHandler.GetSavedAllowShowHide(); }
        }
        #endregion

        #region IGridViewFacade events
        /// <summary>
        /// Handlers are stored in the component's Events list under a key, so adding and removing
        /// must use the same key.
        /// </summary>
        event EventHandler<ColumnStateEventArgs> IGridViewFacade.BeforeSetMenuItemAvailability
        {
            add { Events.AddHandler(BeforeSetMenuItemAvailabilityEventKey, value); }
            remove { Events.RemoveHandler(BeforeSetMenuItemAvailabilityEventKey, value); }
        }

        event EventHandler<MailSerialSendTypeEventArgs> IGridViewFacade.MailSerialSendingClick
        {
            add { Events.AddHandler(ListenerKey13, value); }
            remove { Events.RemoveHandler(ListenerKey13, value); }
        }
        #endregion

        #region ISuspendUpdate implementation

        /// <summary>
        /// Suspension and resumption are counted by behaviorHandler; pair each SuspendDataRefresh
        /// with one ResumeDataRefresh.
        /// </summary>
        public void SuspendDataRefresh()
        {
            behaviorHandler.BeginUpdate2();
        }

        public void ResumeDataRefresh()
        {
            behaviorHandler.EndUpdate2();
        }

        /// <summary>
        /// True when updates requested during suspension are still pending.
        /// </summary>
        public bool NeedsRefreshOnResume
        {
            get { return behaviorHandler.GetPendingUpdates().IsActive; }
        }

        #endregion

        #region IGridViewFacade selection

        void IGridViewFacade.SaveSelection()
        {
            // Saving and restoring selection only raise the selection changing and changed
            // notifications, both with false.
            RaiseSelectionChanging(false);
        }

        void IGridViewFacade.RestoreSelection()
        {
            RaiseSelectionChanged(false);
        }

        bool IGridViewFacade.MailSerialSendingAccessible
        {
            // The setters write clickSuppressed and doubleClickPending; neither property has a
            // getter.
            set { clickSuppressed = value; }
        }

        bool IGridViewFacade.MailSerialSendingRepresentative
        {
            set { doubleClickPending = value; }
        }

        bool IGridViewFacade.IsDataSourceChanging
        {
            get { return IsDataSourceChanging; }
            set { IsDataSourceChanging = value; }
        }
        #endregion
        public virtual void BeforeRestoreGridLayout(string layout)
        {
        }

        void IGridViewFacade.OnLayoutRestored()
        {
            OnLayoutRestored();
        }

        /// <summary>
        /// Runs only while focusRowPending is set, and clears it so later calls go straight to the
        /// first row. Focus moves to the last data row only when AllowAutoMoveToLastRow is on, the
        /// view has rows, and the first sort column is an ascending OpGridColumn that qualifies;
        /// every other path ends at row 0.
        /// </summary>
        void IGridViewFacade.SetFocusedRowAfterDataSourceChanged()
        {
            if (focusRowPending)
            {
                focusRowPending = false;
                if (OptionsBehavior.AllowAutoMoveToLastRow)
                {
                    if (IsEmpty == false)
                    {
                        if (SortInfo.Count > 0)
                        {
                            GridColumnSortInfo sortInfo = SortInfo[0];
                            OpGridColumn gridColumn = sortInfo.Column as OpGridColumn;
                            if (gridColumn != null)
                            {
                                if (gridColumn.SortOrder == ColumnSortOrder.Ascending)
                                {
                                    // A column qualifies if its MoveToLastRowWhenAscSorting option
                                    // is True, if it is a DateTime column (unbound DateTime, or
                                    // bound with a DateTime column type), or if its caption
                                    // starts, ignoring case, with one of two resource captions.
                                    if (gridColumn.OptionsColumn.MoveToLastRowWhenAscSorting == DefaultBoolean.True || ((gridColumn.UnboundType == UnboundColumnType.DateTime || (gridColumn.UnboundType == UnboundColumnType.Bound && gridColumn.ColumnType == typeof(DateTime))) || !string.IsNullOrEmpty(gridColumn.Caption) && (gridColumn.Caption.StartsWith(Optima.Common.View.WinForms.Properties.Resources.ColumnCaption_Lp, StringComparison.InvariantCultureIgnoreCase) || gridColumn.Caption.StartsWith(Optima.Common.View.WinForms.Properties.Resources.ColumnCaption_Numer_dokumentu, StringComparison.InvariantCultureIgnoreCase))))
                                    {
                                        // An explicit False vetoes even date or caption matches,
                                        // so Default leaves the decision to those checks. For
                                        // example, an ascending bound DateTime column with Default
                                        // over 50 data rows focuses row 49.
                                        if (gridColumn.OptionsColumn.MoveToLastRowWhenAscSorting != DefaultBoolean.False)
                                        {
                                            SetCurrentRow(DataRowCount - 1);
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            SetCurrentRow(0);
        }

        /// <summary>
        /// Zwraca informację o wystepujących w widoku kolumnach.
        /// </summary>
        /// <returns>Słownik - klucz: nazwa panela wyszukiwania, wartość typ kolumny/właściwości.</returns>
        public IDictionary<string, Type> GetFilterColumnTypes()
        {
            // The key is the OpGridColumn filter field name or, for other columns, FieldName.
            // Duplicate keys are overwritten, so the last column wins.
            Dictionary<string, Type> dictionary = new Dictionary<string, Type>(Columns.Count);
            foreach (GridColumn gridColumn in Columns)
            {
                string key = ((gridColumn as OpGridColumn)?.GetFilterFieldName() ?? gridColumn.FieldName);
                dictionary[key] = GetFilterColumnType(gridColumn);
            }
            return dictionary;
        }

        /// <summary>
        /// Jeżeli brak informacji o typie kolumny w settingsach to jakie domyślne typu ją zinterpretować dla panela wyszukiwania.
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        protected virtual Type GetFilterColumnType(GridColumn column)
        {
            // By default the filter panel uses the column's own data type; derived views can
            // override this.
            return column.ColumnType;
        }

        void IGridViewFacade.UpdateColumnFilterModeInServerMode(GridColumn column)
        {
            this.UpdateColumnFilterModeInServerMode(column);
        }

        void IGridViewFacade.UpdateNumericColumnAutoFilterCondition(GridColumn column)
        {
            this.UpdateNumericColumnAutoFilterCondition(column);
        }

        void IGridViewFacade.UpdateColumnsGroupCaptions()
        {
            this.UpdateColumnsGroupCaptions();
        }

        void IGridViewFacade.RemoveColumnWhenReady(GridColumn column)
        {
            this.RemoveColumnWhenReady(column);
        }

        /// <summary>
        /// Write-once: a value is accepted only while the field is still null, so later assignments
        /// are ignored unless the first one was null.
        /// </summary>
        float? IGridViewFacade.ColumnWidthScalingFactor
        {
            get { return columnWidthScale; }
            set { if (columnWidthScale == null) columnWidthScale = value; }
        }

        #region ICheckboxGridView implementation

        GridColumn ICheckboxGridView.CheckboxColumn
        {
            get { return checkboxColumn; }
        }

        bool ICheckboxGridView.CheckboxMultiSelectColumnExists
        {
            // The check is by the column's name lookup in Columns, independent of the
            // checkboxColumn field returned above.
            get { return Columns["CheckBoxMultiSelect"] != null; }
        }

        bool ICheckboxGridView.IsInvertedSelectionMode
        {
            get { return invertedSelectionMode; }
        }

        bool ICheckboxGridView.IsCheckboxMultiSelect
        {
            get { return OptionsSelection.CheckBoxMultiSelect; }
        }

        void ICheckboxGridView.AttachCheckBoxColumn()
        {
            EnsureCheckBoxColumn();
        }

        void ICheckboxGridView.DetachCheckBoxColumn()
        {
            RemoveCheckBoxColumn();
        }

        IList<int> ICheckboxGridView.GetSelectedRowHandles(bool sort)
        {
            // Forwards to GetSortedSelectedRowHandles, passing on the sort flag.
            return GetSortedSelectedRowHandles(sort);
        }

        void ICheckboxGridView.InvertCurrentRowCheckboxSelection()
        {
            ToggleCurrentRowCheckbox();
        }

        bool ICheckboxGridView.IsCheckboxColumn(GridColumn column)
        {
            return IsCheckBoxColumn(column);
        }
        #endregion

        #region IExportableComponent implementation

        /// <summary>
        /// Czy przy eksporcie bieżącego widoku dostępny ma być zapis do iBard24?
        /// </summary>
        [DefaultValue(true)]
        [Description("Czy przy eksporcie bieżącego widoku dostępny ma być zapis do iBard24?")]
        public bool AllowExportToIBard24
        {
            // Stored in the allowCellHints field.
            get { return allowCellHints; }
            set { allowCellHints = value; }
        }

        public bool SupportsSelectedOnlyExport
        {
            // Selected-only export is offered exactly when checkbox multi-select is on, since that
            // is how rows are marked.
            get { return OptionsSelection.CheckBoxMultiSelect; }
        }

        public void ExportDataToXls(string filePath, string sheetName, bool selectedOnly)
        {
            behaviorHandler.ExportToXls(filePath, sheetName, selectedOnly);
        }

        public void ExportView(string filePath, string sheetName, ViewExportType exportType, bool selectedOnly)
        {
            behaviorHandler.ExportView(filePath, sheetName, exportType, selectedOnly);
        }

        public void ExportToClipboard(string title, bool selectedOnly)
        {
            behaviorHandler.CopyViewToClipboard(title, selectedOnly);
        }
        #endregion
        #region IChangeableDisplayMode implementation

        bool IChangeableDisplayMode.SupportDisplayModeChange
        {
            get { return isDisplayModeEnabled; }
            // Switching the mode also updates the scroll tooltip, showing the full-screen hint
            // when enabled and an empty string when disabled.
            set
            {
                isDisplayModeEnabled = value;
                ScrollInfo.SetScrollToolTip(isDisplayModeEnabled ? OpGridViewResources.FullScreenInfo : string.Empty);
            }
        }


        #endregion
    }
}
