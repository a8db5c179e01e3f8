/*
 * Adapts a DevExpress GridView so that list, selection, editing, summary and layout requests from
 * the rest of the program become grid operations. Row handles are turned into items and keys
 * through behaviorHandler and through the IGridDataAdapter bound as the grid's data source.
 * Client-mode and server-mode adapters take different paths for key lookup, cache release and
 * column setup. A row set as current while the view is hidden is stored in pendingCurrentRow and
 * focused on the next LayoutChanged. Multi-selection keeps row handles in selectedRowHandles, and
 * invertedSelectionMode decides whether they are the selected rows or the excluded ones. Events
 * are kept in the component's Events list under the ListenerKey fields.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.GridSupport;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DataViewerFieldNamesChangedEventArgs = Priteno.Common.View.WinForms.Controls.DataViewerFieldNamesChangedEventArgs;
namespace Optima.Common.View.WinForms.Controls.GridViews
{
    public abstract partial class OpGridViewBase : GridView, IServerModeListDataViewer, IListDataViewer, IDataViewer, IMasterViewer, IDetailViewer, RowSelection.IRowSelectionViewer, ISelectionDataViewer, GroupKeeping.IGroupKeepingSource, PartialSummaryViews.IPartialSummaryViewer, DataViewerCore.ISummaryHost, IMultiSelectionDataViewer, IEditableDataViewer, IListItemManipulationDataViewer, ISuspendUpdate, ICustomMenuItemsControl, CheckboxGrid.ICheckboxGridView, GridViewContracts.IGridViewFacade, IExportableComponent, IChangeableDisplayMode, ICustomizableUnboundListViewer, AutoScroll.IAutoScrollable
    {
        /// <summary>
        /// Cell values used for export come from here. If the handler marks the column as exporting
        /// display text, the formatted display text is returned instead of the raw value. The
        /// inDisplayText check keeps that branch from being taken while display text is being
        /// produced. Otherwise the base value goes through GetExportCellValue, which is also told
        /// whether display text is in progress.
        /// </summary>
        public override object GetRowCellValue(int rowHandle, [Localizable(false)] string fieldName)
        {
            // ColumnByFieldName returns null when no column has this field name, and that null
            // column is passed to both handler calls.
            var column = Columns.ColumnByFieldName(fieldName);
            if (!inDisplayText && behaviorHandler.CanExportDisplayText(column))
                return GetRowCellDisplayText(rowHandle, column);

            var value = base.GetRowCellValue(rowHandle, fieldName);
            value = behaviorHandler.GetExportCellValue(value, rowHandle, column, inDisplayText);
            return value;
        }
                


        /// <summary>
        /// Empty virtual hook that derived views can override to react to a filter expression that
        /// cannot be applied.
        /// </summary>
        public virtual void OnInvalidFilterExpression()
        {
        }


        #region IDataViewer

        public void Refresh()
        {
            // Refresh passes true to RefreshView, whereas the multi-selection methods below pass
            // false.
            RefreshView(true);
        }

        /// <summary>
        /// The grid-level refresh by key runs only when the grid is an OpGridBase and the row has a
        /// key. RefreshRow always runs afterwards, so group rows and other grids are still
        /// repainted.
        /// </summary>
        public void ReloadRow(int rowHandle)
        {
            OpGridBase grid =  GridControl as OpGridBase;
            if (grid != null)
            {
                var rowKey = GetRowKey(rowHandle);
                if (rowKey != null)
                {
                    grid.RefreshRowByKey(rowKey, false);
                }
            }
            RefreshRow(rowHandle);
        }

        /// <summary>
        /// The key of the row's data through the grid's data adapter (client or server mode); null for a group row or a
        /// grid bound to something else.
        /// </summary>
        public object GetRowKey(int rowHandle)
        {
            // adapter is null when there is no GridControl or its data source is not an
            // IGridDataAdapter. The adapter is indexed by data source row index, not by view row
            // handle, so the handle is converted first.
            var adapter = GridControl != null ? GridControl.DataSource as IGridDataAdapter : null;
            if (adapter == null || !IsDataRow(rowHandle))
                return null;
            return adapter.GetRowKeyByIndex(GetDataSourceRowIndex(rowHandle));
        }

        #endregion

        #region ICustomMenuItemsControl

        /// <summary>
        /// Handlers are stored in the component's Events list under ListenerKey09, so they are
        /// raised through whatever code reads that key.
        /// </summary>
        public event EventHandler<MenuEventArgs> BeforePopupMenu
        {
            add { Events.AddHandler(ListenerKey09, value); }
            remove { Events.RemoveHandler(ListenerKey09, value); }
        }

        public void AddCustomMenuItem(DXMenuItem item)
        {
            // All custom menu items share one collection from GetCustomMenuItems. The overload
            // below also hands the collection a button whose read-only state the item should
            // follow.
            GetCustomMenuItems().Add(item);
        }

        public void AddCustomMenuItem(DXMenuItem item, BaseButton synchronizeReadOnlyButton)
        {
            GetCustomMenuItems().Add(item, synchronizeReadOnlyButton);
        }

        public void RemoveCustomMenuItem(DXMenuItem item)
        {
            GetCustomMenuItems().Remove(item);
        }

        #endregion

        #region IListDataViewer

        public object GetItem(int rowHandle)
        {
            // Row-to-item conversion is left to behaviorHandler, so what a group row or an invalid
            // handle yields depends on that handler.
            return behaviorHandler.GetDataRow(rowHandle);
        }

        public object GetListSourceItem(int listSourceRowIndex)
        {
            // The list-source index is first mapped to a view row handle, so the item is resolved
            // on the same path GetItem uses.
            int rowHandle = GetRowHandle(listSourceRowIndex);
            return GetItem(rowHandle);
        }

        public object ConvertRowToItem(object row)
        {
            return behaviorHandler.UnwrapDataRowView(row);
        }

        public void RefreshSummaries(bool forceRecalc)
        {
            RefreshSummaries(forceRecalc, false);
        }

        /// <summary>
        /// Summaries are recalculated only when summaries follow selected rows or a force flag is
        /// set. With forceRecalc, the server-mode adapter cache is released first so the
        /// recalculation cannot reuse cached rows. The total footer is updated in every case. For
        /// example, (false, false) with SummariesForSelectedRows off only repaints the footer.
        /// </summary>
        public void RefreshSummaries(bool forceRecalc, bool forceDataControllerCalc)
        {
            if (SummariesForSelectedRows || forceRecalc || forceDataControllerCalc)
            {
                if (forceRecalc)
                {
                    ServerModeGridDataAdapter adapter = DataSource as ServerModeGridDataAdapter;
                    if (adapter != null)
                    {
                        adapter.ReleaseCache();
                    }
                }
                RecalculateSummaries();
            }
            VisualClientUpdateTotalSummary();
        }

        public void UpdateSummaryItems()
        {
            // Data parameters are initialized before the summary items are synchronized, so the
            // synchronization sees the current parameters.
            InitializeDataParameters();
            SynchronizeSummary();
        }

        public virtual void SaveDefaultLayout()
        {
            // The default layout is captured through the handler, and RestoreDefaultLayout
            // reapplies it through the same handler.
            behaviorHandler.EnsureLayoutCaptured();
        }

        public virtual void RestoreDefaultLayout()
        {
            behaviorHandler.ApplyGridLayout();
        }

        public bool IsDefaultLayoutSaved
        {
            // Reports false instead of throwing when no handler is attached yet.
            get { return behaviorHandler != null && behaviorHandler.IsLayoutInitialized(); }
        }

        /// <summary>
        /// Searches cell display text from the focused cell onward and wraps to the top. It moves
        /// focus to the first match and stores it as the highlight. The search runs only for a
        /// non-empty, non-server-mode view and non-empty text. In every other case, or when nothing
        /// matches, the highlight state is cleared at the end.
        /// </summary>
        public void SearchText(string text)
        {
            if (!IsServerMode && !IsEmpty && !string.IsNullOrEmpty(text))
            {
                int rowHandle = FocusedRowHandle;
                // The start row is the focused data row, or the data row reached from a focused
                // group row. Any other handle, such as the filter row, starts at row 0.
                if (!IsDataRow(rowHandle))
                {
                    if (IsGroupRow(rowHandle))
                    {
                        rowHandle = GetDataRowHandleByGroupRowHandle(rowHandle);
                    }
                    else
                    {
                        rowHandle = 0;
                    }
                }

                bool isFound = false;
                StringHelper stringHelper = new Optima.Common.Helpers.StringHelper();
                // The text is parsed once into a pattern that both passes reuse with
                // StringHelper.Search.
                string parsedPattern = stringHelper.ParsePattern(text);
                string foundText = string.Empty;
                OpGridColumn foundColumn = null;
                int startColumn = FocusedColumn == null ? 0 : FocusedColumn.VisibleIndex;
                // If the focused column is the one already highlighted, the search starts one
                // column further on. Repeating the same search then moves on to the next match
                // instead of finding the current one again.
                if (FocusedColumn != null && FocusedColumn == highlightColumn)
                {
                    startColumn++;
                }

                // First pass: from the start row to the last row, with only the start row
                // beginning at startColumn. For example, with focus at row 5, column 2
                // highlighted, the scan begins at row 5, visible column 3.
                for (int i = rowHandle; i < RowCount; i++)
                {
                    for (int j = startColumn; j < VisibleColumns.Count; j++)
                    {
                        // The cast assumes every visible column is an OpGridColumn; any other
                        // column type would throw InvalidCastException here.
                        OpGridColumn column = (OpGridColumn)VisibleColumns[j];
                        string val = GetRowCellDisplayText(i, column);
                        if (stringHelper.Search(val, parsedPattern, out foundText))
                        {
                            isFound = true;
                            foundColumn = column;
                            break;
                        }
                    }
                    // Reset after the first row so every following row is scanned from its first
                    // visible column.
                    startColumn = 0;
                    if (isFound)
                    {
                        // If the match is the cell that already has focus, setting focus would
                        // change nothing, so the cell is only invalidated to repaint the new
                        // highlight.
                        if (FocusedColumn == foundColumn && FocusedRowHandle == i)
                        {
                            InvalidateRowCell(FocusedRowHandle, FocusedColumn);
                        }
                        else
                        {
                            FocusedRowHandle = i;
                            FocusedColumn = foundColumn;
                        }
                        // The stored highlight cell and matched text are what the next call
                        // compares against, through highlightColumn, to skip past this match.
                        highlightRowHandle = i;
                        highlightColumn = foundColumn;
                        currentFilterText = foundText;
                        return;
                    }
                }
                // Wrap-around pass: rows 0 up to and including the start row, all columns.
                // Including the start row covers its cells before startColumn; in the example, row
                // 5 columns 0 to 2.
                for (int i = 0; i <= rowHandle && i < RowCount; i++)
                {
                    for (int j = 0; j < VisibleColumns.Count; j++)
                    {
                        OpGridColumn column = (OpGridColumn)VisibleColumns[j];
                        string val = GetRowCellDisplayText(i, column);
                        if (stringHelper.Search(val, parsedPattern, out foundText))
                        {
                            isFound = true;
                            foundColumn = column;
                            break;
                        }
                    }
                    if (isFound)
                    {
                        if (FocusedColumn == foundColumn && FocusedRowHandle == i)
                        {
                            InvalidateRowCell(FocusedRowHandle, FocusedColumn);
                        }
                        else
                        {
                            FocusedRowHandle = i;
                            FocusedColumn = foundColumn;
                        }
                        highlightRowHandle = i;
                        highlightColumn = foundColumn;
                        currentFilterText = foundText;
                        return;
                    }
                }
            }
            // Reached when the preconditions fail or neither pass matched. int.MinValue and null
            // mark that there is no highlighted cell.
            currentFilterText = string.Empty;
            highlightRowHandle = int.MinValue;
            highlightColumn = null;
        }

        /// <summary>
        /// Outside server mode this returns int.MinValue as the not-found marker. In server mode it
        /// uses the adapter's key index, or the data controller's row-value lookup when the source
        /// is not a ServerModeGridDataAdapter.
        /// </summary>
        public int ServerModeFindRowByKey(object rowKey)
        {
            if (IsServerMode)
            {
                ServerModeGridDataAdapter serverDataAdapter = DataSource as ServerModeGridDataAdapter;
                if (serverDataAdapter != null)
                {
                    return serverDataAdapter.GetRowIndexByKey(rowKey);
                }
                else
                {
                    return DataController.FindRowByRowValue(rowKey, -1);
                }
            }
            else
            {
                return int.MinValue;
            }
        }

        public void CheckDisableServerModeFeatures()
        {
            // Does nothing unless the data source is a server-mode adapter. Then every column is
            // configured against it, and the foreach casts each column to OpGridColumn.
            ServerModeGridDataAdapter dataSource = DataSource as ServerModeGridDataAdapter;
            if (dataSource != null)
            {
                foreach (OpGridColumn column in Columns)
                {
                    ConfigureColumnForServerMode(column, dataSource);
                }
            }
        }

        public override void LayoutChanged()
        {
            // During a handler update the base layout pass is skipped entirely and the change is
            // recorded on its pending updates instead.
            if (behaviorHandler == null || !behaviorHandler.IsUpdating())
            {
                // A row stored by SetCurrentRow while the view was hidden is focused now, if the
                // view is visible and the handle is still valid. That row is also made the top
                // row, before the base layout runs. Resetting to int.MinValue makes the pending
                // row apply only once.
                if (IsVisible && IsValidRowHandle(pendingCurrentRow))
                {
                    SetCurrentRow(pendingCurrentRow);
                    InternalSetTopRowIndex(FocusedRowHandle);
                    pendingCurrentRow = int.MinValue;
                }
                base.LayoutChanged();
            }
            else
            {
                behaviorHandler.GetPendingUpdates().Relayout = true;
            }
        }

        public void ResetLayout()
        {
            // Without a handler there is no layout to reset, so the call is a no-op.
            if (behaviorHandler != null)
            {
                behaviorHandler.ResetLayout();
            }
        }

        public override void ColumnsCustomization(Point showPoint)
        {
            // Clearing the saved bounds before the base call places the customization form anew,
            // not at bounds kept from an earlier opening.
            CustomizationFormBounds = Rectangle.Empty;
            base.ColumnsCustomization(showPoint);
        }

        public override void RefreshData()
        {
            // The cached data rows are cleared before the base refresh so it re-reads current
            // data (as RaiseRowUpdated does).
            GetUnboundListDataHandler()?.ClearCache();

            base.RefreshData();
        }

        #endregion

        #region ISelectionDataViewer

        public event EventHandler<DataViewerFieldNamesChangedEventArgs> FieldNamesChanged
        {
            // Stored under ListenerKey06 in the component's Events list, like the other events of
            // this view.
            add { Events.AddHandler(ListenerKey06, value); }
            remove { Events.RemoveHandler(ListenerKey06, value); }
        }

        /// <summary>
        /// Builds the de-duplicated list of data fields the grid needs, in order of first
        /// appearance. Bound columns that are visible or grouped contribute their field, prefix
        /// field, sort or sort-group fields, style fields and attribute data field. Visible bound
        /// columns with summaries add the summary field. Every column adds its RequiredFields, and
        /// group summaries shown in the group column footer add theirs.
        /// </summary>
        [Browsable(false)]
        public string[] FieldNames
        {
            get
            {
                List<string> result = new List<string>();
                foreach (OpGridColumn column in Columns)
                {
                    if (!string.IsNullOrEmpty(column.FieldName)
                        && (column.Visible || column.GroupIndex >= 0)
                        && column.UnboundType == UnboundColumnType.Bound)
                    {
                        if (!result.Contains(column.FieldName))
                        {
                            result.Add(column.FieldName);
                        }
                        if (!string.IsNullOrEmpty(column.PrefixFieldName) && !result.Contains(column.PrefixFieldName))
                        {
                            result.Add(column.PrefixFieldName);
                        }
                        // Explicit SortFieldNames take precedence over FieldNameSortGroup. Their
                        // entries are added with the sort direction cut off by CutSortDirection.
                        if (column.SortFieldNames != null && column.SortFieldNames.Length > 0)
                        {
                            foreach (string @field in column.SortFieldNames)
                            {
                                if (!string.IsNullOrEmpty(@field) && !result.Contains(@field))
                                {
                                    string sortField = Optima.Common.DataAccess.SortExpressionHelper.CutSortDirection(@field);
                                    result.Add(sortField);
                                }
                            }
                        }
                        else if (!string.IsNullOrEmpty(column.FieldNameSortGroup) && !result.Contains(column.FieldNameSortGroup))
                        {
                            result.Add(column.FieldNameSortGroup);
                        }
                        if (column.StyleFieldNames != null)
                        {
                            foreach (string @field in column.StyleFieldNames)
                            {
                                if (!string.IsNullOrEmpty(@field))
                                {
                                    result.AddIfNotContains(@field);
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(column.AttributeDataFieldName) && !result.Contains(column.AttributeDataFieldName))
                        {
                            result.Add(column.AttributeDataFieldName);
                        }
                    }
                    // Only the column's SummaryItem is read, and only when the column has at least
                    // one summary, is visible and is bound.
                    if (column.Visible && column.UnboundType == UnboundColumnType.Bound && column.Summary.Count > 0)
                    {
                        GridSummaryItem summaryItem = column.SummaryItem;
                        if (summaryItem != null && summaryItem.SummaryType != SummaryItemType.None && !string.IsNullOrEmpty(summaryItem.FieldName) && !result.Contains(summaryItem.FieldName))
                        {
                            result.Add(summaryItem.FieldName);
                        }
                    }
                    // RequiredFields are added for every column, including hidden and unbound
                    // ones.
                    foreach (string @field in  column.RequiredFields)
                    {
                        result.AddIfNotContains(@field);
                    }
                }
                // A group summary contributes its field only when it is shown in a visible group
                // column footer and has a real summary type.
                foreach (GridGroupSummaryItem summaryItem in GroupSummary)
                {
                    if (summaryItem.ShowInGroupColumnFooter != null && summaryItem.ShowInGroupColumnFooter.Visible
                        && summaryItem.SummaryType != SummaryItemType.None && !string.IsNullOrEmpty(summaryItem.FieldName) && !result.Contains(summaryItem.FieldName))
                    {
                        result.Add(summaryItem.FieldName);
                    }
                }
                return result.ToArray();
            }
        }

        IListDataController IListDataViewer.DataController
        {
            // The interface gets dataControllerWrapper instead of the GridView's own
            // DataController.
            get { return dataControllerWrapper; }
        }

        public string[] SortFieldNames
        {
            get { return BuildSortFieldNames(false); }
        }

        public string[] GroupSortFieldNames
        {
            get { return BuildSortFieldNames(true); }
        }

        /// <summary>
        /// Returns a new empty list on each call; derived views override it to name fields that
        /// must not be null-filtered.
        /// </summary>
        public virtual ICollection<string> NoNullFilterFields => new List<string>();

        /// <summary>
        /// Walks SortInfo in sort order. It skips entries with no sort order, no column or a hidden
        /// column, and, when onlyGroups is set, ungrouped ones. For example, a column with
        /// SortFieldNames {"A","B"} sorted descending contributes InvertSortDirection("A") and then
        /// InvertSortDirection("B").
        /// </summary>
        private string[] BuildSortFieldNames(bool onlyGroups)
        {
            List<string> fields = new List<string>();
            foreach (GridColumnSortInfo sortInfo in SortInfo)
            {
                if (sortInfo.SortOrder == ColumnSortOrder.None
                    || (sortInfo.Column == null || !sortInfo.Column.Visible)
                    || (onlyGroups && !sortInfo.IsGrouped))
                {
                    continue;
                }
                
                List<string> sortFields = new List<string>();
                OpGridColumn gridColumn = sortInfo.Column as OpGridColumn;
                if (gridColumn != null && gridColumn.SortFieldNames != null && gridColumn.SortFieldNames.Length > 0)
                {
                    sortFields.AddRange(gridColumn.SortFieldNames);
                }
                else
                {
                    // Without explicit sort fields, FieldNameSortGroup is used when set, otherwise
                    // the column's FieldName.
                    string sortField = !string.IsNullOrEmpty(sortInfo.Column.FieldNameSortGroup) ? sortInfo.Column.FieldNameSortGroup : sortInfo.Column.FieldName;
                    sortFields.Add(sortField);
                }
                

                if (sortInfo.SortOrder == ColumnSortOrder.Descending)
                {
                    sortFields = sortFields.Select(Optima.Common.DataAccess.SortExpressionHelper.InvertSortDirection).ToList();
                }

                fields.AddRange(sortFields);
            }

            return fields.ToArray();
        }

        void IListDataViewer.SynchronizeDataController()
        {
            // Exposes the base GridView SynchronizeDataController through the IListDataViewer
            // interface.
            base.SynchronizeDataController();
        }

        [Browsable(false)]
        public int PageSize
        {
            get
            {
                // Page size is the number of rows the view info loaded, minus one for the auto
                // filter row. For example, 20 loaded rows with the filter row shown give 19. When
                // that count is not positive, it falls back to control height divided by the
                // minimum row height, and with no ViewInfo it is 0.
                int stepResult = 0;
                if (ViewInfo == null) return 0;
                if (ViewInfo.RowsLoadInfo != null)
                {
                    stepResult = ViewInfo.RowsLoadInfo.ResultRowCount;
                    if (OptionsView.ShowAutoFilterRow)
                    {
                        stepResult--;
                    }
                }
                return stepResult > 0 ? stepResult : (GridControl.Height / ViewInfo.MinRowHeight);
            }
        }

        /// <summary>
        /// The default computes nothing: it returns false with a null value so the caller uses its
        /// own summary; derived views override it.
        /// </summary>
        public virtual bool CalcCustomServerModeSummary(System.Data.DataRow[] rows, DevExpress.Data.Filtering.Aggregate summaryType, string summaryFieldName, out object customValue)
        {
            customValue = null;
            return false;
        }

        #endregion

        #region ISelectionDataViewer

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object CurrentItem
        {
            get { return GetItem(CurrentRow); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasCurrentItem
        {
            // HasCurrentItem is decided by the handler's data-row check, not by GetItem returning
            // non-null.
            get { return behaviorHandler.IsDataRowHandle(CurrentRow); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int CurrentRow
        {
            // While hidden, the view reports the pending row, which is int.MinValue when none has
            // been set.
            get { return IsVisible ? FocusedRowHandle : pendingCurrentRow; }
        }

        /// <summary>
        /// Invalid handles and the auto filter row are rejected with false. A hidden view stores
        /// the handle for LayoutChanged instead of focusing it, and still returns true.
        /// </summary>
        public virtual bool SetCurrentRow(int rowHandle)
        {
            if (IsValidRowHandle(rowHandle) && !IsFilterRow(rowHandle))
            {
                if (IsVisible)
                {
                    FocusedRowHandle = rowHandle;
                }
                else
                {
                    pendingCurrentRow = rowHandle;
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region IServerModeListDataViewer

        /// <summary>
        /// Like PageSize, but one more row is subtracted when the top or bottom loaded row is only
        /// partly visible, so the count covers whole rows. For example, 20 loaded with a filter row
        /// and a cut-off bottom row give 18.
        /// </summary>
        int RowSelection.IRowSelectionViewer.PageRowCount
        {
            get
            {
                int result = 0;
                if (ViewInfo == null) return 0;
                if (ViewInfo.RowsLoadInfo != null)
                {
                    result = ViewInfo.RowsLoadInfo.ResultRowCount;
                    if (OptionsView.ShowAutoFilterRow)
                    {
                        result--;
                    }
                    int topVisibleRowHandle = GetVisibleRowHandle(TopRowIndex);
                    int bottomVisibleRowHandle = GetVisibleRowHandle(TopRowIndex + result - 1);
                    if (IsRowVisible(topVisibleRowHandle) == RowVisibleState.Partially || IsRowVisible(bottomVisibleRowHandle) == RowVisibleState.Partially)
                    {
                        result--;
                    }
                }
                return result > 0 ? result : (GridControl.Height / ViewInfo.MinRowHeight);
            }
        }

        /// <summary>
        /// Selection keeping is locked by raising the view's update depth, so each lock must be
        /// matched by exactly one UnlockSelectionKeep.
        /// </summary>
        void RowSelection.IRowSelectionViewer.LockSelectionKeep()
        {
            IncrementUpdateDepth();
        }

        void RowSelection.IRowSelectionViewer.UnlockSelectionKeep()
        {
            DecrementUpdateDepth();
        }

        bool GroupKeeping.IGroupKeepingSource.RequiresGroupKeepOnRefresh
        {
            get
            {
                // Only a client-mode adapter asks for groups to be kept across refreshes; server
                // mode or any other source does not.
                return GridControl != null && GridControl.DataSource is ClientModeGridDataAdapter;
            }
        }
        #endregion

        #region IMultiSelectionDataViewer

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        int[] IMultiSelectionDataViewer.SelectedRows
        {
            get
            {
                // A new array is returned, so callers cannot change selectedRowHandles through it.
                int[] rows = new int[selectedRowHandles.Count];
                selectedRowHandles.CopyTo(rows, 0);
                return rows;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasSelectedItems
        {
            get
            {
                // In inverted mode the stored handles are the excluded rows. For example, RowCount
                // 10 with 3 stored handles means 7 selected, so HasSelectedItems is true until all
                // 10 are excluded.
                return (invertedSelectionMode && selectedRowHandles.Count < RowCount) || (!invertedSelectionMode && selectedRowHandles.Count > 0);
            }
        }

        bool IMultiSelectionDataViewer.InvertedSelectionMode
        {
            get { return invertedSelectionMode; }
            set { invertedSelectionMode = value; }
        }

        void IMultiSelectionDataViewer.AddRowToSelection(int row)
        {
            // A row that is already in the set is ignored, so SetRowSelected is not repeated for
            // it.
            if (!selectedRowHandles.Contains(row))
            {
                SetRowSelected(row, false, false);
            }
        }

        void IMultiSelectionDataViewer.AddRowsToSelection(int[] rows)
        {
            // Only distinct rows not yet selected are processed. lastSelectedRowHandle ends on the
            // last of them. The view refreshes once, and one Select event carries just the changed
            // rows, which may be an empty array.
            int[] changedRows = rows.Distinct().Except(selectedRowHandles).ToArray();
            foreach (int row in changedRows)
            {
                SelectRowHandle(row);
                lastSelectedRowHandle = row;
            }
            RefreshView(false);
            RaiseMultiSelectionChanged(new ListControlMultiSelectionChangedEventArgs(ListControlMultiSelectionChangeType.Select, changedRows.ToArray()));
        }

        void IMultiSelectionDataViewer.RemoveRowsFromSelection(int[] rows)
        {
            // Intersect keeps only rows that are currently selected, so the Unselect event lists
            // rows whose state really changed.
            int[] changedRows = rows.Distinct().Intersect(selectedRowHandles).ToArray();
            foreach (int row in changedRows)
            {
                selectedRowHandles.Remove(row);
                lastSelectedRowHandle = row;
            }
            RefreshView(false);
            RaiseMultiSelectionChanged(new ListControlMultiSelectionChangedEventArgs(ListControlMultiSelectionChangeType.Unselect, changedRows.ToArray()));
        }

        void IMultiSelectionDataViewer.SelectAllRows()
        {
            // Select-all and clear both go through the checkbox selection helpers, the same path
            // the checkbox column uses.
            CheckboxSelectAllRows();
        }

        void IMultiSelectionDataViewer.ClearRowSelection()
        {
            CheckboxUnselectAllRows();
        }

        object[] IMultiSelectionDataViewer.GetSelectedKeys()
        {
            // The overloads without a flag pass sort = false.
            return GetSelectedKeys(false);
        }

        object[] IMultiSelectionDataViewer.GetSelectedKeys(bool sort)
        {
            return GetSelectedKeys(sort);
        }

        object[] IMultiSelectionDataViewer.GetSelectedItems()
        {
            return GetSelectedItems(false);
        }

        object[] IMultiSelectionDataViewer.GetSelectedItems(bool sort)
        {
            return GetSelectedItems(sort);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ItemCount
        {
            get
            {
                return RowCount;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedItemCount
        {
            get
            {
                // Mirrors HasSelectedItems: inverted mode counts the rows not in
                // selectedRowHandles.
                return invertedSelectionMode ? ItemCount - selectedRowHandles.Count : selectedRowHandles.Count;
            }
        }

        #endregion

        #region IEditableDataViewer

        /// <summary>
        /// Each capability setter stores into its backing field only if the matching
        /// OptionsBehavior setting allows it. The getters check that option and ReadOnly again, so
        /// turning the option off later disables the capability. AddingEnabled is backed by
        /// allowSorting.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool AddingEnabled
        {
            get { return allowSorting && OptionsBehavior.AllowAddRows != DefaultBoolean.False && !ReadOnly; }
            set { allowSorting = value && OptionsBehavior.AllowAddRows != DefaultBoolean.False; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool AddingSerialEnabled
        {
            // Serial adding also needs AddingEnabled, so it inherits the add-row option and the
            // ReadOnly check.
            get { return allowGrouping && OptionsBehavior.AllowAddSerial && AddingEnabled; }
            set { allowGrouping = value && OptionsBehavior.AllowAddSerial; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool EditingEnabled
        {
            get { return allowEditing && OptionsBehavior.AllowEditRows && !IsEmpty && !ReadOnly; }
            // Editing and preview exclude each other. Enabling editing on a view that is not
            // read-only turns preview off, and enabling preview turns editing off. This stops
            // because the inner setter receives false.
            set
            {
                allowEditing = value && OptionsBehavior.AllowEditRows;
                if (allowEditing && !ReadOnly)
                {
                    PreviewEnabled = false;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool DeletingEnabled
        {
            // DeletingAlwaysEnabled bypasses the delete option and ReadOnly, but an empty view
            // still cannot delete. The stored flag is showFilterRow.
            get { return !IsEmpty && (DeletingAlwaysEnabled || (showFilterRow && OptionsBehavior.AllowDeleteRows != DefaultBoolean.False && !ReadOnly)); }
            set { showFilterRow = value && OptionsBehavior.AllowDeleteRows != DefaultBoolean.False; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool CloningEnabled
        {
            // Cloning needs allowFiltering, the clone option and a non-empty view, and also every
            // condition of AddingEnabled.
            get { return allowFiltering && OptionsBehavior.AllowCloneRows && !IsEmpty && AddingEnabled && !ReadOnly; }
            set { allowFiltering = value && OptionsBehavior.AllowCloneRows; }
        }

        #endregion

        #region IListItemManipulationDataViewer

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SelectionEnabled
        {
            get { return highlightFocusedRow && OptionsBehavior.AllowSelectRows && !IsEmpty; }
            // Selection is stored in highlightFocusedRow, gated by AllowSelectRows, and reported
            // false for an empty view.
            set { highlightFocusedRow = value && OptionsBehavior.AllowSelectRows; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool MultiSelectionEnabled
        {
            // Multi-selection maps straight onto the checkbox multi-select option; only the getter
            // adds the empty-view check.
            get { return OptionsSelection.CheckBoxMultiSelect && !IsEmpty; }
            set { OptionsSelection.CheckBoxMultiSelect = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PreviewEnabled
        {
            get { return isMultiSelectEnabled && OptionsBehavior.AllowRowPreview && !IsEmpty; }
            set { isMultiSelectEnabled = value && OptionsBehavior.AllowRowPreview; if (isMultiSelectEnabled) { EditingEnabled = false; } }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CanAcceptItem
        {
            // Accepting an item needs the accept-rows option and at least one of editing,
            // selection or preview.
            get { return (OptionsBehavior.AllowAcceptRows && (EditingEnabled || SelectionEnabled || PreviewEnabled)); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ReadOnly
        {
            get
            {
                // ReadOnly is held in hideSelection, and the capability getters above read it
                // through this property.
                return hideSelection;
            }
            set
            {
                hideSelection = value;
            }
        }

        bool IListItemManipulationDataViewer.CanProcessEnterKey
        {
            // Enter is handled exactly when an item can be accepted.
            get { return CanAcceptItem; }
        }

        [Browsable(false)] 
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SortingEnabled
        {
            get { return OptionsCustomization.AllowSort; }
            set { OptionsCustomization.AllowSort = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DeletingAlwaysEnabled
        {
            // Stored in the showAutoFilterRow field and read by DeletingEnabled.
            get { return showAutoFilterRow; }
            set { showAutoFilterRow = value; }
        }

        public object NextItem(bool cyclic, bool setAsCurrent)
        {
            return GetAdjacentItem(true, cyclic, setAsCurrent);
        }

        public object PreviousItem(bool cyclic, bool setAsCurrent)
        {
            return GetAdjacentItem(false, cyclic, setAsCurrent);
        }

        private object GetAdjacentItem(bool isNext, bool cyclic, bool setAsCurrent)
        {
            // The neighbouring handle comes from GetNearRowHandle, which is given the cyclic flag.
            // Focus moves only for a data row when setAsCurrent is set, but the item for the
            // handle is returned either way.
            int nearRowHandle = GridViewExtensions.GetNearRowHandle(this, isNext, cyclic);

            if (setAsCurrent && IsDataRow(nearRowHandle))
            {
                FocusedRowHandle = nearRowHandle;
            }

            return GetItem(nearRowHandle);
        }

        #endregion

        #region IChangeableDisplayMode

        public bool SummariesEnabled
        {
            // Summaries count as enabled whenever the footer is shown.
            get { return OptionsView.ShowFooter; }
        }

        bool DataViewerCore.ISummaryHost.SummariesIgnoreNullValues
        {
            get { return OptionsBehavior.SummariesIgnoreNullValues; }
        }

        public virtual void RefreshSummaries()
        {
            // Calls RefreshSummaries(false, false), so summaries are recalculated only when they
            // follow selected rows; the footer is always refreshed.
            RefreshSummaries(false);
        }

        [Browsable(false)]
        public bool CalcPartialSummaries
        {
            // Partial summaries are the same switch as summaries for selected rows.
            get { return SummariesForSelectedRows; }
        }

        #endregion

        public event EventHandler<ValidateListColumnValueEventArgs> ValidateColumnValue
        {
            // Stored under ListenerKey07. InvalidColumnValue below uses ListenerKey08 and is
            // reachable only through IEditableDataViewer.
            add { Events.AddHandler(ListenerKey07, value); }
            remove { Events.RemoveHandler(ListenerKey07, value); }
        }

        event EventHandler<InvalidColumnValueEventArgs> IEditableDataViewer.InvalidColumnValue
        {
            add { Events.AddHandler(ListenerKey08, value); }
            remove { Events.RemoveHandler(ListenerKey08, value); }
        }

    }
}
