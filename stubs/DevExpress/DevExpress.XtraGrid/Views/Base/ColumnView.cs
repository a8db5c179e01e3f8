// Stands in for DevExpress.XtraGrid.Views.Base.ColumnView: a view with columns over the data source's rows (sorting, selection, focus, cell values).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Helpers;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract partial class ColumnView : BaseView
    {
        /// <summary>What a saved layout of the view holds (columns included).</summary>
        public new DevExpress.Utils.OptionsLayoutGrid OptionsLayout => base.OptionsLayout as DevExpress.Utils.OptionsLayoutGrid;
        private readonly GridColumnCollection columns;
        private readonly GridColumnSortInfoCollection sortInfo;
        private readonly GridColumnReadOnlyCollection visibleColumns, sortedColumns, groupedColumns;
        private ColumnViewOptionsBehavior optionsBehavior;
        private ColumnViewOptionsView optionsView;
        private ColumnViewOptionsSelection optionsSelection;
        private ColumnViewOptionsFilter optionsFilter;
        private ColumnViewOptionsFind optionsFind;
        private ViewPrintOptionsBase optionsPrint;
        private readonly ViewFilter activeFilter;
        private CriteriaOperator activeFilterCriteria;
        private bool activeFilterEnabled = true;
        private string findFilterText = string.Empty;

        // rows: the data source's list and the visible order (row handle -> list index)
        private object ownDataSource;
        private IList boundList;
        private readonly List<int> rows = new List<int>();
        private readonly HashSet<int> selectedSourceRows = new HashSet<int>();
        private readonly Dictionary<GridColumn, Dictionary<int, object>> unboundValues = new Dictionary<GridColumn, Dictionary<int, object>>();
        private int focusedRowHandle = GridControl.InvalidRowHandle;
        private GridColumn focusedColumn;
        private int sortLock, selectionLock;
        private bool selectionChangedWhileLocked;
        private BaseEdit activeEditor;
        private object editingValue;

        protected ColumnView()
        {
            columns = CreateColumnCollection();
            sortInfo = new GridColumnSortInfoCollection(this);
            visibleColumns = new GridColumnReadOnlyCollection(this, () => columns.Cast<GridColumn>().Where(c => c.Visible).OrderBy(c => c.VisibleIndex));
            sortedColumns = new GridColumnReadOnlyCollection(this, () => sortInfo.Cast<GridColumnSortInfo>().Select(s => s.Column));
            groupedColumns = new GridColumnReadOnlyCollection(this, () => columns.Cast<GridColumn>().Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex));
            activeFilter = new ViewFilter(this);
        }

        protected ColumnView(GridControl ownerGrid) : this() { if (ownerGrid != null) SetGridControl(ownerGrid); }

        #region columns
        protected virtual GridColumnCollection CreateColumnCollection() => new GridColumnCollection(this);
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public GridColumnCollection Columns => columns;
        [Browsable(false)] public GridColumnReadOnlyCollection VisibleColumns => visibleColumns;
        [Browsable(false)] public GridColumnReadOnlyCollection SortedColumns => sortedColumns;
        [Browsable(false)] public GridColumnReadOnlyCollection GroupedColumns => groupedColumns;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public GridColumnSortInfoCollection SortInfo => sortInfo;
        /// <summary>How many of the first sorted columns group the rows.</summary>
        [Browsable(false)]
        public int GroupCount
        {
            get => columns.Cast<GridColumn>().Count(c => c.GroupIndex >= 0);
            set
            {
                BeginSort();
                try
                {
                    foreach (GridColumn c in columns) c.SetGroupIndexCore(-1);
                    for (int i = 0; i < Math.Min(value, sortInfo.Count); i++) sortInfo[i].Column.SetGroupIndexCore(i);
                }
                finally { EndSort(); }
            }
        }

        protected internal virtual void OnColumnsCollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            if (e.Action == CollectionChangeAction.Remove && e.Element is GridColumn removed)
            {
                if (removed == focusedColumn) focusedColumn = null;
                sortInfo.Remove(removed);
            }
            LayoutChanged();
        }
        protected internal virtual void OnColumnChanged(GridColumn column) => LayoutChanged();
        protected internal virtual void OnColumnSortInfoCollectionChanged(CollectionChangeEventArgs e)
        {
            OnBeforeSorting();
            if (sortLock == 0) RebuildRows();
            OnAfterSorting();
        }
        protected virtual void OnBeforeSorting() { }
        protected virtual void OnAfterSorting() { }
        protected virtual void OnAfterGrouping() { }
        internal void ColumnGroupIndexChanged() { if (sortLock == 0) RebuildRows(); OnAfterGrouping(); }
        protected internal virtual void OnColumnSummaryCollectionChanged(GridColumn column, CollectionChangeEventArgs e) { }
        protected internal virtual void SetColumnFieldName(GridColumn column, string newValue) => column.SetFieldNameCore(newValue);
        protected internal virtual void RaiseColumnPositionChanged(GridColumn column) => (Events[columnPositionChanged] as EventHandler)?.Invoke(column, EventArgs.Empty);

        /// <summary>Creates a column for each field of the data source.</summary>
        public virtual void PopulateColumns()
        {
            var fields = DataController.Columns;
            if (fields.Count == 0) return;
            BeginUpdate();
            try
            {
                columns.Clear();
                int i = 0;
                foreach (DataColumnInfo p in fields)
                {
                    if (p.PropertyDescriptor != null && !p.PropertyDescriptor.IsBrowsable) continue;
                    var col = columns.AddField(p.Name);
                    col.VisibleIndex = i++;
                }
            }
            finally { EndUpdate(); }
        }
        public void PopulateColumns(object dataSource) { ownDataSource = dataSource; ResetList(); PopulateColumns(); }

        public GridColumn GetColumnByFieldName(string fieldName) => columns.ColumnByFieldName(fieldName);
        public virtual GridColumn GetVisibleColumn(int visibleIndex) => visibleIndex >= 0 && visibleIndex < visibleColumns.Count ? visibleColumns[visibleIndex] : null;
        public void ClearSorting()
        {
            BeginSort();
            try { sortInfo.Clear(); foreach (GridColumn c in columns) c.SetSortOrderCore(ColumnSortOrder.None); }
            finally { EndSort(); }
        }
        public void ClearGrouping()
        {
            BeginSort();
            try { foreach (GridColumn c in columns) c.SetGroupIndexCore(-1); }
            finally { EndSort(); }
        }
        public void BeginSort() => sortLock++;
        public void EndSort()
        {
            if (sortLock > 0 && --sortLock == 0) { RebuildRows(); OnAfterSorting(); }
        }
        public void BeginGrouping() => BeginSort();
        public void EndGrouping() => EndSort();
        public virtual void BestFitColumns() { foreach (GridColumn c in VisibleColumns) c.BestFit(); }
        public virtual void BestFitColumns(bool fitColumnsWidth) => BestFitColumns();
        [DefaultValue(0)] public int BestFitMaxRowCount { get; set; }
        public virtual void ColumnsCustomization() => ColumnsCustomization(Point.Empty);
        /// <summary>
        /// Only sets CustomizationFormVisible and shows no form, unlike DevExpress, which opens the
        /// Customization Form at the point given.
        /// </summary>
        public virtual void ColumnsCustomization(Point showPoint) { CustomizationFormVisible = true; }
        public virtual void DestroyCustomization() { CustomizationFormVisible = false; }
        [Browsable(false)] public bool CustomizationFormVisible { get; private set; }
        #endregion

        #region options
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ColumnViewOptionsBehavior OptionsBehavior => optionsBehavior ?? (optionsBehavior = Hook(CreateOptionsBehavior()));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ColumnViewOptionsView OptionsView => optionsView ?? (optionsView = Hook(CreateOptionsView()));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ColumnViewOptionsSelection OptionsSelection
        {
            get
            {
                // A derived view's selection options read OptionsSelection from their own constructor (OpGridOptionsSelectionBase ->
                // SyncCheckBoxMultiSelectColumn, which expects null then): null until it exists, not a second, recursive creation.
                if (optionsSelection == null && !creatingOptionsSelection)
                {
                    creatingOptionsSelection = true;
                    try { optionsSelection = Hook(CreateOptionsSelection()); } finally { creatingOptionsSelection = false; }
                }
                return optionsSelection;
            }
        }
        private bool creatingOptionsSelection;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ColumnViewOptionsFilter OptionsFilter => optionsFilter ?? (optionsFilter = Hook(CreateOptionsFilter()));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ColumnViewOptionsFind OptionsFind => optionsFind ?? (optionsFind = Hook(CreateOptionsFind()));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ViewPrintOptionsBase OptionsPrint => optionsPrint ?? (optionsPrint = Hook(CreateOptionsPrint()));
        protected virtual ColumnViewOptionsBehavior CreateOptionsBehavior() => new ColumnViewOptionsBehavior();
        protected virtual ColumnViewOptionsView CreateOptionsView() => new ColumnViewOptionsView();
        protected virtual ColumnViewOptionsSelection CreateOptionsSelection() => new ColumnViewOptionsSelection();
        protected virtual ColumnViewOptionsFilter CreateOptionsFilter() => new ColumnViewOptionsFilter();
        protected virtual ColumnViewOptionsFind CreateOptionsFind() => new ColumnViewOptionsFind();
        protected virtual ViewPrintOptionsBase CreateOptionsPrint() => new ViewPrintOptionsBase();
        protected T Hook<T>(T options) where T : DevExpress.Utils.Controls.BaseOptions
        {
            if (options != null) options.Changed += OnOptionsChanged;
            return options;
        }
        protected virtual void OnOptionsChanged(object sender, DevExpress.Utils.Controls.BaseOptionChangedEventArgs e) => LayoutChanged();
        [Browsable(false)] public bool Editable => OptionsBehavior.Editable && !OptionsBehavior.ReadOnly;
        [DefaultValue(null)] public object Images { get; set; }
        #endregion

        #region data source
        /// <summary>The rows the view shows: its own data source (detail views) or the grid's.</summary>
        public override object DataSource => ownDataSource ?? base.DataSource;
        public override int DataRowCount { get { CheckListSource(); return rows.Count; } }
        public override int RowCount { get { CheckListSource(); return rows.Count; } }
        [Browsable(false)] public object DataSourceList => list;
        /// <summary>The data controller's list (the view reads its rows and column values from it).</summary>
        private IList list => DataController.ListSource;

        internal void SetDataSourceFromGrid() => ResetList();

        /// <summary>Makes the view show another list (a detail view's rows).</summary>
        protected internal void SetDataSource(object dataSource) { ownDataSource = dataSource; ResetList(); }

        /// <summary>Hands the data source to the data controller and rebuilds the rows.</summary>
        private void ResetList()
        {
            unboundValues.Clear();
            selectedSourceRows.Clear();
            var ds = DataSource;
            var member = ownDataSource == null ? GridControl?.DataMember ?? string.Empty : string.Empty;
            var source = ds == null || string.IsNullOrEmpty(member) ? ds : ListBindingHelper.GetList(ds, member);
            CheckRequiredDataControllerType(source);
            DataController.DataSource = source;
            boundList = DataController.ListSource;
            if (list != null && columns.Count == 0 && OptionsBehavior.AutoPopulateColumns && !IsLoading) PopulateColumns();
            OnDataController_DataSourceChanged(DataController, EventArgs.Empty);
            RaiseDataSourceChanged();
            RebuildRows();
            FocusedRowHandle = rows.Count > 0 ? 0 : GridControl.InvalidRowHandle;
        }

        /// <summary>Rebuilds the rows when someone set the data controller's data source directly.</summary>
        private void CheckListSource()
        {
            if (ReferenceEquals(boundList, DataController.ListSource)) return;
            boundList = DataController.ListSource;
            unboundValues.Clear();
            selectedSourceRows.Clear();
            RebuildRows();
        }

        protected override void InitializeDataController()
        {
            base.InitializeDataController();
            DataController.ListChanged += OnListChanged;
        }

        protected override void DestroyDataController()
        {
            if (HasDataController) DataController.ListChanged -= OnListChanged;
            base.DestroyDataController();
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            boundList = DataController.ListSource;
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                int handle = GetRowHandle(e.NewIndex);
                if (handle != GridControl.InvalidRowHandle) { RefreshRow(handle); return; }
            }
            if (e.ListChangedType == ListChangedType.Reset || e.ListChangedType == ListChangedType.ItemDeleted) selectedSourceRows.Clear();
            var focusedRow = IsDataRow(focusedRowHandle) && list != null && rows[focusedRowHandle] < list.Count ? list[rows[focusedRowHandle]] : null;
            RebuildRows();
            int newHandle = focusedRow != null ? GetRowHandleByRow(focusedRow) : GridControl.InvalidRowHandle;
            if (newHandle == GridControl.InvalidRowHandle && rows.Count > 0) newHandle = Math.Min(Math.Max(focusedRowHandle, 0), rows.Count - 1);
            FocusedRowHandle = newHandle;
            RaiseRowCountChanged();
        }

        /// <summary>The sort keys: grouped columns first, then the sort info.</summary>
        private List<KeyValuePair<GridColumn, ColumnSortOrder>> SortKeys() =>
            columns.Cast<GridColumn>().Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex)
                .Select(c => new KeyValuePair<GridColumn, ColumnSortOrder>(c, c.SortOrder == ColumnSortOrder.None ? ColumnSortOrder.Ascending : c.SortOrder))
                .Concat(sortInfo.Cast<GridColumnSortInfo>().Where(s => s.Column.GroupIndex < 0 && s.SortOrder != ColumnSortOrder.None)
                    .Select(s => new KeyValuePair<GridColumn, ColumnSortOrder>(s.Column, s.SortOrder)))
                .ToList();

        /// <summary>Rebuilds the visible rows: the data controller sorts by the bound sort columns; the view then drops the rows
        /// CustomRowFilter/the find text reject and sorts itself when a sort column is unbound or sorts by custom rule or display text.</summary>
        private void RebuildRows()
        {
            rows.Clear();
            var controller = DataController;
            if (list != null)
            {
                var keys = SortKeys();
                bool ownSort = keys.Any(k => k.Key.SortMode == ColumnSortMode.Custom || k.Key.SortMode == ColumnSortMode.DisplayText || k.Key.IsUnbound || controller.Columns[k.Key.FieldName] == null);
                var dataSort = ownSort ? new DataColumnSortInfo[0] : keys.Select(k => new DataColumnSortInfo(controller.Columns[k.Key.FieldName], k.Value, k.Key.GroupInterval)).ToArray();
                controller.UpdateSortGroup(dataSort, ownSort ? 0 : GroupCount, null);
                for (int i = 0; i < controller.VisibleListSourceRowCount; i++)
                {
                    int src = controller.VisibleListSourceRows.GetListSourceRow(i);
                    if (src >= 0 && IsSourceRowVisible(src)) rows.Add(src);
                }
                if (ownSort && keys.Count > 0)
                {
                    var ordered = rows.Select((src, pos) => new { src, pos }).ToList();
                    ordered.Sort((a, b) =>
                    {
                        foreach (var k in keys)
                        {
                            int r = CompareSourceRows(k.Key, a.src, b.src);
                            if (r != 0) return k.Value == ColumnSortOrder.Descending ? -r : r;
                        }
                        return a.pos.CompareTo(b.pos);
                    });
                    rows.Clear();
                    rows.AddRange(ordered.Select(o => o.src));
                }
            }
            if (focusedRowHandle >= rows.Count) focusedRowHandle = rows.Count - 1;
            if (focusedRowHandle < 0 && !IsSpecialRowHandle(focusedRowHandle)) focusedRowHandle = rows.Count > 0 ? 0 : GridControl.InvalidRowHandle;
            if (IsDataRow(focusedRowHandle)) controller.CurrentControllerRow = focusedRowHandle;
            OnRowsChanged();
        }

        private int CompareSourceRows(GridColumn column, int a, int b)
        {
            object va = GetListSourceRowCellValue(a, column), vb = GetListSourceRowCellValue(b, column);
            if (column.SortMode == ColumnSortMode.Custom)
            {
                // Handlers always get Ascending as the sort order, and the caller negates the
                // result for descending keys, whereas DevExpress passes the column's actual sort
                // order.
                var e = new CustomColumnSortEventArgs(column, va, vb, ColumnSortOrder.Ascending, a, b, list[a], list[b]);
                RaiseCustomColumnSort(e);
                if (e.Handled) return e.Result;
            }
            if (column.SortMode == ColumnSortMode.DisplayText)
                return string.Compare(column.GetDisplayText(va), column.GetDisplayText(vb), StringComparison.CurrentCulture);
            return CompareValues(va, vb);
        }

        internal static int CompareValues(object va, object vb)
        {
            bool na = va == null || va is DBNull, nb = vb == null || vb is DBNull;
            if (na || nb) return na == nb ? 0 : na ? -1 : 1;
            if (va is string sa && vb is string sb) return string.Compare(sa, sb, StringComparison.CurrentCulture);
            if (va is IComparable ca && va.GetType() == vb.GetType()) return ca.CompareTo(vb);
            try { return Comparer.Default.Compare(va, Convert.ChangeType(vb, va.GetType())); }
            catch (Exception) { return string.Compare(va.ToString(), vb.ToString(), StringComparison.CurrentCulture); }
        }

        /// <summary>
        /// Neither the active filter criteria, the column filters nor ActiveFilterEnabled hide any
        /// rows in this stub: only CustomRowFilter and the find text do, whereas DevExpress filters
        /// the rows by the active criteria.
        /// </summary>
        private bool IsSourceRowVisible(int listIndex)
        {
            var e = new RowFilterEventArgs(listIndex);
            RaiseCustomRowFilter(e);
            if (e.Handled) return e.Visible;
            // The whole find text is matched as one case-insensitive substring of any visible
            // column's display text, whereas DevExpress splits the find text into words.
            if (!string.IsNullOrEmpty(findFilterText))
            {
                var text = findFilterText;
                return VisibleColumns.Cast<GridColumn>().Any(c => (c.GetDisplayText(GetListSourceRowCellValue(listIndex, c)) ?? string.Empty)
                    .IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0);
            }
            return true;
        }

        public override void RefreshData()
        {
            var focusedRow = GetRow(focusedRowHandle);
            boundList = DataController.ListSource;
            RebuildRows();
            if (focusedRow != null)
            {
                int h = GetRowHandleByRow(focusedRow);
                if (h != GridControl.InvalidRowHandle) focusedRowHandle = h;
            }
            GridControl?.OnViewFocusedRowChanged(this);
        }

        public virtual void RefreshRow(int rowHandle) => GridControl?.OnViewRowsChanged(this);
        public void RefreshRowCell(int rowHandle, GridColumn column) => RefreshRow(rowHandle);
        public void InvalidateRow(int rowHandle) => GridControl?.Invalidate();
        public void InvalidateRowCell(int rowHandle, GridColumn column) => GridControl?.Invalidate();
        public void InvalidateRows() => GridControl?.Invalidate();
        #endregion

        #region row handles
        protected static bool IsSpecialRowHandle(int rowHandle) =>
            rowHandle == GridControl.NewItemRowHandle || rowHandle == GridControl.AutoFilterRowHandle;
        public bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < rows.Count || rowHandle == GridControl.NewItemRowHandle || rowHandle == GridControl.AutoFilterRowHandle;
        public bool IsDataRow(int rowHandle) => rowHandle >= 0 && rowHandle < rows.Count;
        public bool IsNewItemRow(int rowHandle) => rowHandle == GridControl.NewItemRowHandle;
        public bool IsFilterRow(int rowHandle) => rowHandle == GridControl.AutoFilterRowHandle;
        /// <summary>
        /// Row handles here are only positions 0 to RowCount - 1 in the filtered, sorted row list;
        /// grouping sorts rows but makes no group rows, so this is always false, unlike DevExpress,
        /// where group rows get negative handles.
        /// </summary>
        public virtual bool IsGroupRow(int rowHandle) => false;
        public bool IsLastRow => focusedRowHandle == rows.Count - 1;
        public bool IsFirstRow => focusedRowHandle == 0;
        public virtual bool IsLastVisibleRow => IsLastRow;

        /// <summary>The list index of the row a row handle shows.</summary>
        public int GetDataSourceRowIndex(int rowHandle) => IsDataRow(rowHandle) ? rows[rowHandle] : GridControl.InvalidRowHandle;
        /// <summary>The row handle of a list index (InvalidRowHandle when the row is filtered out).</summary>
        public int GetRowHandle(int dataSourceIndex)
        {
            int h = rows.IndexOf(dataSourceIndex);
            return h >= 0 ? h : GridControl.InvalidRowHandle;
        }
        public int GetVisibleIndex(int rowHandle) => IsDataRow(rowHandle) ? rowHandle : -1;
        public int GetVisibleRowHandle(int rowVisibleIndex) => rowVisibleIndex >= 0 && rowVisibleIndex < rows.Count ? rowVisibleIndex : GridControl.InvalidRowHandle;
        public int GetNextVisibleRow(int rowVisibleIndex) => rowVisibleIndex + 1 < rows.Count ? rowVisibleIndex + 1 : GridControl.InvalidRowHandle;
        public int GetPrevVisibleRow(int rowVisibleIndex) => rowVisibleIndex - 1 >= 0 && rows.Count > 0 ? rowVisibleIndex - 1 : GridControl.InvalidRowHandle;
        private int GetRowHandleByRow(object row)
        {
            if (list == null || row == null) return GridControl.InvalidRowHandle;
            for (int h = 0; h < rows.Count; h++) if (Equals(list[rows[h]], row)) return h;
            return GridControl.InvalidRowHandle;
        }
        /// <summary>The first row handle whose cell of a column holds a value.</summary>
        public int LocateByValue(string fieldName, object value)
        {
            var col = columns.ColumnByFieldName(fieldName);
            for (int h = 0; h < rows.Count; h++)
            {
                var v = col != null ? GetRowCellValue(h, col) : GetRowCellValue(h, fieldName);
                if (Equals(v, value) || (v != null && value != null && CompareValues(v, value) == 0)) return h;
            }
            return GridControl.InvalidRowHandle;
        }
        public int FindRow(object row) => GetRowHandleByRow(row);
        #endregion

        #region cell values
        /// <summary>The row object (list item) a row handle shows.</summary>
        public override object GetRow(int rowHandle) => IsDataRow(rowHandle) && list != null ? list[rows[rowHandle]] : null;
        public virtual DataRow GetDataRow(int rowHandle) => (GetRow(rowHandle) as DataRowView)?.Row ?? GetRow(rowHandle) as DataRow;
        public object GetFocusedRow() => GetRow(focusedRowHandle);
        public DataRow GetFocusedDataRow() => GetDataRow(focusedRowHandle);
        public virtual object GetRowCellValue(int rowHandle, GridColumn column) => GetRowCellValueCore(rowHandle, column);
        /// <summary>The value, handed also to the callback (the rows are at hand, so it runs at once).</summary>
        public object GetRowCellValue(int rowHandle, GridColumn column, DevExpress.Data.OperationCompleted completed)
        {
            var value = GetRowCellValue(rowHandle, column);
            completed?.Invoke(value);
            return value;
        }
        public virtual object GetRowCellValue(int rowHandle, string fieldName)
        {
            var col = columns.ColumnByFieldName(fieldName);
            if (col != null) return GetRowCellValue(rowHandle, col);
            if (!IsDataRow(rowHandle)) return null;
            return GetListValue(rows[rowHandle], fieldName);
        }
        protected virtual object GetRowCellValueCore(int rowHandle, GridColumn column)
        {
            if (column == null) return null;
            if (IsFilterRow(rowHandle)) return column.FilterInfo?.Value;
            if (!IsDataRow(rowHandle)) return null;
            return GetListSourceRowCellValue(rows[rowHandle], column);
        }
        public object GetListSourceRowCellValue(int listSourceRowIndex, GridColumn column)
        {
            if (list == null || listSourceRowIndex < 0 || listSourceRowIndex >= list.Count || column == null) return null;
            var prop = string.IsNullOrEmpty(column.FieldName) ? null : DataController.Columns[column.FieldName]?.PropertyDescriptor;
            if (prop != null && column.UnboundType == UnboundColumnType.Bound) return prop.GetValue(list[listSourceRowIndex]);
            var e = new CustomColumnDataEventArgs(column, listSourceRowIndex, null, true, list[listSourceRowIndex]);
            if (unboundValues.TryGetValue(column, out var stored) && stored.TryGetValue(listSourceRowIndex, out var v)) e.Value = v;
            RaiseCustomUnboundColumnData(e);
            return e.Value;
        }
        public object GetListSourceRowCellValue(int listSourceRowIndex, string fieldName)
        {
            var col = columns.ColumnByFieldName(fieldName);
            return col != null ? GetListSourceRowCellValue(listSourceRowIndex, col) : GetListValue(listSourceRowIndex, fieldName);
        }
        private object GetListValue(int listIndex, string fieldName)
        {
            if (list == null || listIndex < 0 || listIndex >= list.Count) return null;
            var prop = DataController.Columns[fieldName]?.PropertyDescriptor;
            return prop?.GetValue(list[listIndex]);
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value) => SetRowCellValueCore(rowHandle, column, value, false);
        /// <summary>Writes a cell value to the row (bound field, else the column's unbound store) and raises CellValueChanging/Changed.</summary>
        protected virtual void SetRowCellValueCore(int rowHandle, GridColumn column, object value, bool fromEditor)
        {
            if (column == null) return;
            if (IsFilterRow(rowHandle))
            {
                OnFilterRowValueChanging(column, value);
                column.FilterInfo = new ColumnFilterInfo(value);
                return;
            }
            if (!IsDataRow(rowHandle) || list == null) return;
            int src = rows[rowHandle];
            var old = GetListSourceRowCellValue(src, column);
            var changing = new CellValueChangedEventArgs(rowHandle, column, value);
            RaiseCellValueChanging(changing);
            var prop = string.IsNullOrEmpty(column.FieldName) ? null : DataController.Columns[column.FieldName]?.PropertyDescriptor;
            if (prop != null && column.UnboundType == UnboundColumnType.Bound && !prop.IsReadOnly)
            {
                var target = value;
                if (target != null && !(target is DBNull) && !prop.PropertyType.IsInstanceOfType(target))
                {
                    var t = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                    try { target = Convert.ChangeType(target, t); } catch (Exception) { }
                }
                else if (target is DBNull && !prop.PropertyType.IsAssignableFrom(typeof(DBNull))) target = null;
                prop.SetValue(list[src], target);
            }
            else
            {
                if (!unboundValues.TryGetValue(column, out var stored)) unboundValues[column] = stored = new Dictionary<int, object>();
                stored[src] = value;
                RaiseCustomUnboundColumnData(new CustomColumnDataEventArgs(column, src, value, false, list[src]));
            }
            if (!Equals(old, value)) RaiseCellValueChanged(new CellValueChangedEventArgs(rowHandle, column, value));
            RefreshRow(rowHandle);
        }
        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            var col = columns.ColumnByFieldName(fieldName);
            if (col != null) { SetRowCellValue(rowHandle, col, value); return; }
            if (!IsDataRow(rowHandle)) return;
            var prop = DataController.Columns[fieldName]?.PropertyDescriptor;
            if (prop != null && !prop.IsReadOnly) prop.SetValue(list[rows[rowHandle]], value);
        }
        public object GetFocusedRowCellValue(GridColumn column) => GetRowCellValue(focusedRowHandle, column);
        public object GetFocusedRowCellValue(string fieldName) => GetRowCellValue(focusedRowHandle, fieldName);
        public void SetFocusedRowCellValue(GridColumn column, object value) => SetRowCellValue(focusedRowHandle, column, value);
        public void SetFocusedRowCellValue(string fieldName, object value) => SetRowCellValue(focusedRowHandle, fieldName, value);
        public object GetFocusedValue() => activeEditor != null ? activeEditor.EditValue : GetFocusedRowCellValue(focusedColumn);
        public void SetFocusedValue(object value) => SetFocusedRowCellValue(focusedColumn, value);

        /// <summary>The text a cell shows: the column's display format applied, then CustomColumnDisplayText.</summary>
        public virtual string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            if (column == null) return string.Empty;
            var value = GetRowCellValue(rowHandle, column);
            return GetRowCellDisplayTextCore(rowHandle, column, value);
        }
        public string GetRowCellDisplayText(int rowHandle, string fieldName) => GetRowCellDisplayText(rowHandle, columns.ColumnByFieldName(fieldName));
        public string GetRowCellDisplayText(int rowHandle, GridColumn column, object value) => GetRowCellDisplayTextCore(rowHandle, column, value);
        protected string GetRowCellDisplayTextCore(int rowHandle, GridColumn column, object value)
        {
            string text = column.GetDisplayText(value);
            var e = new CustomColumnDisplayTextEventArgs(rowHandle, column, value, text, GetDataSourceRowIndex(rowHandle));
            RaiseCustomColumnDisplayText(e);
            return e.DisplayText;
        }
        public string GetFocusedDisplayText() => GetRowCellDisplayText(focusedRowHandle, focusedColumn);
        public string GetFocusedRowCellDisplayText(GridColumn column) => GetRowCellDisplayText(focusedRowHandle, column);
        public string GetFocusedRowCellDisplayText(string fieldName) => GetRowCellDisplayText(focusedRowHandle, fieldName);
        #endregion

        #region focus
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int FocusedRowHandle
        {
            get => focusedRowHandle;
            set
            {
                if (value != GridControl.InvalidRowHandle && !IsValidRowHandle(value))
                    value = rows.Count == 0 ? GridControl.InvalidRowHandle : value < 0 ? 0 : rows.Count - 1;
                if (value == focusedRowHandle) return;
                int prev = focusedRowHandle;
                if (activeEditor != null) CloseEditor();
                focusedRowHandle = value;
                FocusedRowModified = false;
                if (IsDataRow(value)) DataController.CurrentControllerRow = value;
                if (!OptionsSelection.MultiSelect && IsDataRow(value))
                {
                    selectedSourceRows.Clear();
                    selectedSourceRows.Add(rows[value]);
                }
                RaiseFocusedRowChanged(prev, value);
                GridControl?.OnViewFocusedRowChanged(this);
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual GridColumn FocusedColumn
        {
            get => focusedColumn;
            set
            {
                if (value == focusedColumn) return;
                var prev = focusedColumn;
                focusedColumn = value;
                RaiseFocusedColumnChanged(prev, value);
                GridControl?.OnViewFocusedRowChanged(this);
            }
        }
        public void MoveFirst() => FocusedRowHandle = rows.Count > 0 ? 0 : GridControl.InvalidRowHandle;
        public void MoveLast() => FocusedRowHandle = rows.Count - 1;
        public void MoveNext() { if (focusedRowHandle + 1 < rows.Count) FocusedRowHandle = focusedRowHandle + 1; }
        public void MovePrev() { if (focusedRowHandle > 0) FocusedRowHandle = focusedRowHandle - 1; }
        public void MoveBy(int delta) => FocusedRowHandle = Math.Max(0, Math.Min(rows.Count - 1, focusedRowHandle + delta));
        /// <summary>
        /// Moves by a fixed 20 rows, not by the number of rows the view shows, as DevExpress does.
        /// </summary>
        public void MoveNextPage() => MoveBy(20);
        public void MovePrevPage() => MoveBy(-20);
        public virtual void FocusInvalidRow() => FocusedRowHandle = GridControl.InvalidRowHandle;
        public virtual void MakeRowVisible(int rowHandle) => GridControl?.OnViewFocusedRowChanged(this);
        public void MakeRowVisible(int rowHandle, bool invalidate) => MakeRowVisible(rowHandle);
        [Browsable(false)] public virtual int TopRowIndex { get; set; }
        #endregion

        #region selection
        [Browsable(false)] public virtual bool IsMultiSelect => OptionsSelection.MultiSelect;
        [Browsable(false)] public virtual int SelectedRowsCount => GetSelectedRows().Length;
        /// <summary>The selected row handles (the focused row when multi-select is off).</summary>
        public virtual int[] GetSelectedRows()
        {
            if (!IsMultiSelect) return IsDataRow(focusedRowHandle) ? new[] { focusedRowHandle } : new int[0];
            var result = new List<int>();
            for (int h = 0; h < rows.Count; h++) if (selectedSourceRows.Contains(rows[h])) result.Add(h);
            return result.ToArray();
        }
        public virtual bool IsRowSelected(int rowHandle) =>
            IsMultiSelect ? IsDataRow(rowHandle) && selectedSourceRows.Contains(rows[rowHandle]) : rowHandle == focusedRowHandle && IsDataRow(rowHandle);
        public virtual void SelectRow(int rowHandle)
        {
            if (!IsDataRow(rowHandle) || !selectedSourceRows.Add(rows[rowHandle])) return;
            OnSelectionChanged(new SelectionChangedEventArgs(CollectionChangeAction.Add, rowHandle));
        }
        public virtual void UnselectRow(int rowHandle)
        {
            if (!IsDataRow(rowHandle) || !selectedSourceRows.Remove(rows[rowHandle])) return;
            OnSelectionChanged(new SelectionChangedEventArgs(CollectionChangeAction.Remove, rowHandle));
        }
        public virtual void SelectRange(int startRowHandle, int endRowHandle)
        {
            BeginSelection();
            try
            {
                for (int h = Math.Min(startRowHandle, endRowHandle); h <= Math.Max(startRowHandle, endRowHandle); h++)
                    if (IsDataRow(h)) selectedSourceRows.Add(rows[h]);
                selectionChangedWhileLocked = true;
            }
            finally { EndSelection(); }
        }
        public virtual void SelectRows(int startRowHandle, int endRowHandle) => SelectRange(startRowHandle, endRowHandle);
        public virtual void SelectAll()
        {
            BeginSelection();
            try { foreach (var r in rows) selectedSourceRows.Add(r); selectionChangedWhileLocked = true; }
            finally { EndSelection(); }
        }
        public virtual void ClearSelection()
        {
            if (selectedSourceRows.Count == 0) return;
            selectedSourceRows.Clear();
            OnSelectionChanged(new SelectionChangedEventArgs());
        }
        public void InvertRowSelection(int rowHandle)
        {
            if (IsRowSelected(rowHandle)) UnselectRow(rowHandle); else SelectRow(rowHandle);
        }
        public void BeginSelection() => selectionLock++;
        public void EndSelection()
        {
            if (selectionLock > 0 && --selectionLock == 0 && selectionChangedWhileLocked)
            {
                selectionChangedWhileLocked = false;
                OnSelectionChanged(new SelectionChangedEventArgs());
            }
        }
        public void CancelSelection() { if (selectionLock > 0) selectionLock--; }
        protected virtual void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (selectionLock > 0) { selectionChangedWhileLocked = true; return; }
            RaiseSelectionChanged(e);
            GridControl?.OnViewSelectionChanged(this);
        }
        #endregion

        #region filter
        [Browsable(false)] public ViewFilter ActiveFilter => activeFilter;
        [DefaultValue(true)]
        public virtual bool ActiveFilterEnabled
        {
            get => activeFilterEnabled;
            set { if (activeFilterEnabled == value) return; activeFilterEnabled = value; OnActiveFilterChanged(this, EventArgs.Empty); }
        }
        [DefaultValue(null)]
        public virtual CriteriaOperator ActiveFilterCriteria
        {
            get => activeFilterCriteria;
            set { activeFilterCriteria = value; OnActiveFilterChanged(this, EventArgs.Empty); }
        }
        [DefaultValue("")]
        public string ActiveFilterString
        {
            get => ReferenceEquals(activeFilterCriteria, null) ? string.Empty : activeFilterCriteria.ToString();
            set => ActiveFilterCriteria = string.IsNullOrEmpty(value) ? null : CriteriaOperator.Parse(value);
        }
        [Browsable(false)] public string FilterPanelText => ActiveFilterString;
        protected virtual void OnActiveFilterChanged(object sender, EventArgs e)
        {
            RebuildRows();
            RaiseColumnFilterChanged();
        }
        public void ClearColumnsFilter()
        {
            foreach (GridColumn c in columns) c.FilterInfo = null;
            ActiveFilterCriteria = null;
        }
        [Browsable(false)] public string FindFilterText { get => findFilterText; protected set => ApplyFindFilter(value); }
        /// <summary>
        /// Only stored, so setting it shows no panel and changes neither FindFilterText nor the
        /// rows, unlike DevExpress, where it shows or hides the find panel.
        /// </summary>
        [Browsable(false)] public bool FindPanelVisible { get; set; }
        [Browsable(false)] public bool IsEmpty => RowCount == 0;
        [Browsable(false)] public bool IsServerMode => DataController is ServerModeDataController;
        /// <summary>The list index of the focused row (read by name by the code).</summary>
        protected internal int FocusedListSourceIndex => GetDataSourceRowIndex(focusedRowHandle);
        [Browsable(false)] public object FocusedValue { get => GetFocusedValue(); set => SetFocusedValue(value); }
        public void ApplyFindFilter(string filter)
        {
            findFilterText = filter ?? string.Empty;
            RebuildRows();
        }
        protected virtual void OnFilterRowValueChanging(GridColumn column, object _value) { }
        protected virtual CriteriaOperator CreateAutoFilterCriterion(GridColumn column, AutoFilterCondition condition, object _value, string strVal) =>
            _value == null ? null : new BinaryOperator(column.FieldName, _value, BinaryOperatorType.Equal);
        protected virtual bool IsAllowImmediateUpdateAutoFilter(GridColumn column) => true;
        #endregion

        #region editing
        [Browsable(false)] public BaseEdit ActiveEditor => activeEditor;
        [Browsable(false)] public override bool IsEditing => activeEditor != null;
        [Browsable(false)] public object EditingValue { get => activeEditor != null ? activeEditor.EditValue : editingValue; set { editingValue = value; if (activeEditor != null) activeEditor.EditValue = value; } }
        [Browsable(false)] public bool EditingValueModified => activeEditor != null && activeEditor.IsModified;
        /// <summary>Opens the focused cell's editor (the grid's DataGridView edits in place).</summary>
        public override void ShowEditor()
        {
            if (!RaiseShowingEditor()) return;
            GridControl?.ViewHost?.BeginEdit(true);
            RaiseShownEditor();
        }
        public virtual void ShowEditorByKey(KeyEventArgs e) => ShowEditor();
        public virtual void ShowEditorByMouse() => ShowEditor();
        public override void HideEditor()
        {
            GridControl?.ViewHost?.CancelEdit();
            activeEditor = null;
            RaiseHiddenEditor();
        }
        public override void CloseEditor() { PostEditor(); HideEditor(); }
        public override bool PostEditor()
        {
            if (activeEditor == null) { GridControl?.ViewHost?.EndEdit(); return true; }
            if (!ValidateEditor()) return false;
            SetRowCellValueCore(focusedRowHandle, focusedColumn, activeEditor.EditValue, true);
            return true;
        }
        public override bool ValidateEditor()
        {
            var e = new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs(activeEditor.EditValue);
            RaiseValidatingEditor(e);
            if (!e.Valid) RaiseInvalidValueException(new InvalidValueExceptionEventArgs(e.ErrorText, null, e.Value));
            return e.Valid;
        }
        protected internal void SetActiveEditor(BaseEdit editor) => activeEditor = editor;
        public virtual bool UpdateCurrentRow()
        {
            if (!PostEditor()) return false;
            if (!IsDataRow(focusedRowHandle)) return true;
            var e = new ValidateRowEventArgs(focusedRowHandle, GetRow(focusedRowHandle));
            RaiseValidateRow(e);
            if (!e.Valid)
            {
                var ex = new InvalidRowExceptionEventArgs(focusedRowHandle, e.ErrorText, GetRow(focusedRowHandle));
                RaiseInvalidRowException(ex);
                return false;
            }
            (GetRow(focusedRowHandle) as IEditableObject)?.EndEdit();
            FocusedRowModified = false;
            RaiseRowUpdated(new RowObjectEventArgs(focusedRowHandle, GetRow(focusedRowHandle)));
            return true;
        }
        public virtual void CancelUpdateCurrentRow() { HideEditor(); (GetRow(focusedRowHandle) as IEditableObject)?.CancelEdit(); }
        protected virtual void UpdateEditorProperties(BaseEdit editor) { }
        protected virtual void CloseEditor(bool causeValidation) { if (causeValidation) PostEditor(); HideEditor(); }
        protected virtual void OnActiveEditor_ValueModified(object sender, EventArgs e) { }
        protected virtual void OnActiveEditor_LostFocus(object sender, EventArgs e) => CloseEditor(true);
        /// <summary>Marks the focused row as changed by the user.</summary>
        public virtual void SetFocusedRowModified() => FocusedRowModified = true;
        [Browsable(false)] public bool FocusedRowModified { get; private set; }
        protected virtual bool CanIncrementalSearch(GridColumn column) => column != null && column.OptionsColumn.AllowIncrementalSearch;
        /// <summary>Focuses the next row whose focused-column text starts with the text.</summary>
        protected virtual bool DoIncrementalSearch(string text)
        {
            var col = focusedColumn;
            if (string.IsNullOrEmpty(text) || !CanIncrementalSearch(col)) return false;
            for (int h = 0; h < rows.Count; h++)
                if ((GetRowCellDisplayText(h, col) ?? string.Empty).StartsWith(text, StringComparison.CurrentCultureIgnoreCase)) { FocusedRowHandle = h; IncrementalText = text; return true; }
            return false;
        }
        protected virtual string OnCreateLookupDisplayFilter(string text, string displayMember) =>
            string.IsNullOrEmpty(text) ? string.Empty : "StartsWith([" + displayMember + "], '" + text.Replace("'", "''") + "')";
        protected virtual RepositoryItem GetFilterRowRepositoryItem(GridColumn column, RepositoryItem current) => current;

        /// <summary>Adds a row to the data source (IBindingList.AddNew) and focuses it.</summary>
        public virtual void AddNewRow()
        {
            if (list == null) return;
            object item = null;
            if (list is IBindingList bl && bl.AllowNew) item = bl.AddNew();
            else if (list is DataView dv) item = dv.AddNew();
            if (item == null) return;
            RebuildRows();
            int handle = GetRowHandleByRow(item);
            RaiseInitNewRow(new InitNewRowEventArgs(handle));
            FocusedRowHandle = handle;
        }
        public virtual void DeleteRow(int rowHandle)
        {
            if (!IsDataRow(rowHandle) || list == null || list.IsReadOnly || list.IsFixedSize) return;
            int src = rows[rowHandle];
            selectedSourceRows.Remove(src);
            list.RemoveAt(src);
            if (!(list is IBindingList)) RebuildRows();
            RaiseRowCountChanged();
        }
        public virtual void DeleteSelectedRows()
        {
            foreach (var h in GetSelectedRows().OrderByDescending(h => GetDataSourceRowIndex(h))) DeleteRow(h);
        }
        #endregion

        #region summaries / export
        /// <summary>Computes a summary of a column over the visible rows.</summary>
        protected internal object CalcSummary(GridColumn column, SummaryItemType type)
        {
            var values = rows.Select(r => GetListSourceRowCellValue(r, column)).Where(v => v != null && !(v is DBNull)).ToList();
            switch (type)
            {
                case SummaryItemType.Count: return rows.Count;
                case SummaryItemType.Sum: return values.Count == 0 ? (object)0m : values.Sum(v => Convert.ToDecimal(v));
                case SummaryItemType.Average: return values.Count == 0 ? null : (object)values.Average(v => Convert.ToDecimal(v));
                case SummaryItemType.Min: return values.Count == 0 ? null : values.OrderBy(v => v, Comparer<object>.Create(CompareValues)).First();
                case SummaryItemType.Max: return values.Count == 0 ? null : values.OrderByDescending(v => v, Comparer<object>.Create(CompareValues)).First();
                default: return null;
            }
        }
        protected virtual bool GetDataRowText(StringBuilder sb, int rowHandle)
        {
            sb.Append(string.Join("\t", VisibleColumns.Cast<GridColumn>().Select(c => GetRowCellDisplayText(rowHandle, c))));
            return true;
        }
        /// <summary>Copies the selected rows' display texts (tab separated) to the clipboard.</summary>
        public virtual void CopyToClipboard()
        {
            var sb = new StringBuilder();
            foreach (var h in GetSelectedRows()) { GetDataRowText(sb, h); sb.AppendLine(); }
            if (sb.Length > 0) Clipboard.SetText(sb.ToString());
        }
        private void ExportText(string path, string separator, bool values = false, Encoding encoding = null)
        {
            using (var w = new StreamWriter(path, false, encoding ?? Encoding.UTF8))
            {
                var cols = VisibleColumns.Cast<GridColumn>().ToList();
                w.WriteLine(string.Join(separator, cols.Select(c => c.GetTextCaption())));
                for (int h = 0; h < rows.Count; h++)
                    w.WriteLine(string.Join(separator, cols.Select(c => values ? Convert.ToString(GetRowCellValue(h, c)) : GetRowCellDisplayText(h, c))));
            }
        }
        /// <summary>Writes the rows to the file in the target's layout (text columns; CSV with its options' separator, and values or display texts).</summary>
        public void Export(DevExpress.XtraPrinting.ExportTarget target, string filePath) => Export(target, filePath, null);
        /// <summary>
        /// Every target but Csv gets the same tab-separated text file, and options other than
        /// CsvExportOptions are ignored, unlike DevExpress, which writes each target's own file
        /// format.
        /// </summary>
        public void Export(DevExpress.XtraPrinting.ExportTarget target, string filePath, DevExpress.XtraPrinting.ExportOptionsBase options)
        {
            var csv = options as DevExpress.XtraPrinting.CsvExportOptions;
            if (target == DevExpress.XtraPrinting.ExportTarget.Csv)
                ExportText(filePath, csv?.Separator ?? ";", csv?.TextExportMode == DevExpress.XtraPrinting.TextExportMode.Value, csv?.Encoding);
            else ExportText(filePath, "\t");
        }
        public void ExportToCsv(string filePath) => ExportText(filePath, ";");
        public void ExportToText(string filePath) => ExportText(filePath, "\t");
        /// <summary>
        /// The Xls, Xlsx and Html exports also write plain tab-separated text and ignore their
        /// options, unlike DevExpress, which writes real Excel and HTML files.
        /// </summary>
        public void ExportToXls(string filePath) => ExportText(filePath, "\t");
        public void ExportToXls(string filePath, DevExpress.XtraPrinting.XlsExportOptions options) => ExportToXls(filePath);
        public void ExportToXlsx(string filePath, DevExpress.XtraPrinting.XlsxExportOptions options) => ExportToXlsx(filePath);
        public void ExportToXlsx(string filePath) => ExportText(filePath, "\t");
        public void ExportToHtml(string filePath) => ExportText(filePath, "\t");
        #endregion

        #region events
        private static readonly object focusedRowChanged = new object(), focusedColumnChanged = new object(), cellValueChanged = new object(),
            cellValueChanging = new object(), selectionChanged = new object(), customColumnDisplayText = new object(),
            customUnboundColumnData = new object(), customColumnSort = new object(), customRowFilter = new object(),
            showingEditor = new object(), shownEditor = new object(), hiddenEditor = new object(), validateRow = new object(),
            invalidRowException = new object(), validatingEditor = new object(), invalidValueException = new object(),
            initNewRow = new object(), rowUpdated = new object(), columnFilterChanged = new object(), rowCountChanged = new object(),
            columnPositionChanged = new object(), columnWidthChanged = new object(), beforeLeaveRow = new object(), startSorting = new object(),
            endSorting = new object(), dragObjectDrop = new object(), rowDeleted = new object(), rowLoaded = new object();

        public event FocusedRowChangedEventHandler FocusedRowChanged { add => Events.AddHandler(focusedRowChanged, value); remove => Events.RemoveHandler(focusedRowChanged, value); }
        public event FocusedColumnChangedEventHandler FocusedColumnChanged { add => Events.AddHandler(focusedColumnChanged, value); remove => Events.RemoveHandler(focusedColumnChanged, value); }
        public event CellValueChangedEventHandler CellValueChanged { add => Events.AddHandler(cellValueChanged, value); remove => Events.RemoveHandler(cellValueChanged, value); }
        public event CellValueChangedEventHandler CellValueChanging { add => Events.AddHandler(cellValueChanging, value); remove => Events.RemoveHandler(cellValueChanging, value); }
        public event SelectionChangedEventHandler SelectionChanged { add => Events.AddHandler(selectionChanged, value); remove => Events.RemoveHandler(selectionChanged, value); }
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText { add => Events.AddHandler(customColumnDisplayText, value); remove => Events.RemoveHandler(customColumnDisplayText, value); }
        public event CustomColumnDataEventHandler CustomUnboundColumnData { add => Events.AddHandler(customUnboundColumnData, value); remove => Events.RemoveHandler(customUnboundColumnData, value); }
        public event CustomColumnSortEventHandler CustomColumnSort { add => Events.AddHandler(customColumnSort, value); remove => Events.RemoveHandler(customColumnSort, value); }
        public event RowFilterEventHandler CustomRowFilter { add => Events.AddHandler(customRowFilter, value); remove => Events.RemoveHandler(customRowFilter, value); }
        public event CancelEventHandler ShowingEditor { add => Events.AddHandler(showingEditor, value); remove => Events.RemoveHandler(showingEditor, value); }
        public event EventHandler ShownEditor { add => Events.AddHandler(shownEditor, value); remove => Events.RemoveHandler(shownEditor, value); }
        public event EventHandler HiddenEditor { add => Events.AddHandler(hiddenEditor, value); remove => Events.RemoveHandler(hiddenEditor, value); }
        public event ValidateRowEventHandler ValidateRow { add => Events.AddHandler(validateRow, value); remove => Events.RemoveHandler(validateRow, value); }
        public event InvalidRowExceptionEventHandler InvalidRowException { add => Events.AddHandler(invalidRowException, value); remove => Events.RemoveHandler(invalidRowException, value); }
        public event EventHandler<DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs> ValidatingEditor { add => Events.AddHandler(validatingEditor, value); remove => Events.RemoveHandler(validatingEditor, value); }
        public event InvalidValueExceptionEventHandler InvalidValueException { add => Events.AddHandler(invalidValueException, value); remove => Events.RemoveHandler(invalidValueException, value); }
        public event InitNewRowEventHandler InitNewRow { add => Events.AddHandler(initNewRow, value); remove => Events.RemoveHandler(initNewRow, value); }
        public event RowObjectEventHandler RowUpdated { add => Events.AddHandler(rowUpdated, value); remove => Events.RemoveHandler(rowUpdated, value); }
        public event EventHandler ColumnFilterChanged { add => Events.AddHandler(columnFilterChanged, value); remove => Events.RemoveHandler(columnFilterChanged, value); }
        public event EventHandler RowCountChanged { add => Events.AddHandler(rowCountChanged, value); remove => Events.RemoveHandler(rowCountChanged, value); }
        public event EventHandler ColumnPositionChanged { add => Events.AddHandler(columnPositionChanged, value); remove => Events.RemoveHandler(columnPositionChanged, value); }
        public event ColumnEventHandler ColumnWidthChanged { add => Events.AddHandler(columnWidthChanged, value); remove => Events.RemoveHandler(columnWidthChanged, value); }
        public event RowAllowEventHandler BeforeLeaveRow { add => Events.AddHandler(beforeLeaveRow, value); remove => Events.RemoveHandler(beforeLeaveRow, value); }
        public event EventHandler StartSorting { add => Events.AddHandler(startSorting, value); remove => Events.RemoveHandler(startSorting, value); }
        public event EventHandler EndSorting { add => Events.AddHandler(endSorting, value); remove => Events.RemoveHandler(endSorting, value); }
        public event RowDeletedEventHandler RowDeleted { add => Events.AddHandler(rowDeleted, value); remove => Events.RemoveHandler(rowDeleted, value); }

        protected virtual void RaiseFocusedRowChanged(int prevFocused, int focusedRowHandle) =>
            (Events[focusedRowChanged] as FocusedRowChangedEventHandler)?.Invoke(this, new FocusedRowChangedEventArgs(prevFocused, focusedRowHandle));
        protected virtual void RaiseFocusedColumnChanged(GridColumn prevFocused, GridColumn focusedColumn) =>
            (Events[focusedColumnChanged] as FocusedColumnChangedEventHandler)?.Invoke(this, new FocusedColumnChangedEventArgs(prevFocused, focusedColumn));
        protected virtual void RaiseCellValueChanged(CellValueChangedEventArgs e) => (Events[cellValueChanged] as CellValueChangedEventHandler)?.Invoke(this, e);
        protected virtual void RaiseCellValueChanging(CellValueChangedEventArgs e) => (Events[cellValueChanging] as CellValueChangedEventHandler)?.Invoke(this, e);
        protected virtual void RaiseSelectionChanged(SelectionChangedEventArgs e) => (Events[selectionChanged] as SelectionChangedEventHandler)?.Invoke(this, e);
        protected virtual void RaiseCustomColumnDisplayText(CustomColumnDisplayTextEventArgs e) => (Events[customColumnDisplayText] as CustomColumnDisplayTextEventHandler)?.Invoke(this, e);
        protected virtual void RaiseCustomUnboundColumnData(CustomColumnDataEventArgs e) => (Events[customUnboundColumnData] as CustomColumnDataEventHandler)?.Invoke(this, e);
        protected virtual void RaiseCustomColumnSort(CustomColumnSortEventArgs e) => (Events[customColumnSort] as CustomColumnSortEventHandler)?.Invoke(this, e);
        protected virtual void RaiseCustomRowFilter(RowFilterEventArgs e) => (Events[customRowFilter] as RowFilterEventHandler)?.Invoke(this, e);
        /// <summary>Raises ShowingEditor; false when a handler cancels.</summary>
        protected virtual bool RaiseShowingEditor()
        {
            var e = new CancelEventArgs();
            (Events[showingEditor] as CancelEventHandler)?.Invoke(this, e);
            return !e.Cancel;
        }
        protected virtual void RaiseShownEditor() => RaiseEvent(shownEditor, EventArgs.Empty);
        protected virtual void RaiseHiddenEditor() => RaiseEvent(hiddenEditor, EventArgs.Empty);
        protected virtual void RaiseValidateRow(ValidateRowEventArgs e) => (Events[validateRow] as ValidateRowEventHandler)?.Invoke(this, e);
        protected virtual void RaiseInvalidRowException(InvalidRowExceptionEventArgs e) => (Events[invalidRowException] as InvalidRowExceptionEventHandler)?.Invoke(this, e);
        protected virtual void RaiseValidatingEditor(DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e) => (Events[validatingEditor] as EventHandler<DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs>)?.Invoke(this, e);
        protected virtual void RaiseInvalidValueException(InvalidValueExceptionEventArgs e) => (Events[invalidValueException] as InvalidValueExceptionEventHandler)?.Invoke(this, e);
        protected virtual void RaiseInitNewRow(InitNewRowEventArgs e) => (Events[initNewRow] as InitNewRowEventHandler)?.Invoke(this, e);
        protected virtual void RaiseRowUpdated(RowObjectEventArgs e) => (Events[rowUpdated] as RowObjectEventHandler)?.Invoke(this, e);
        protected virtual void RaiseColumnFilterChanged() => RaiseEvent(columnFilterChanged, EventArgs.Empty);
        protected virtual void RaiseRowCountChanged() => RaiseEvent(rowCountChanged, EventArgs.Empty);
        internal void RaiseColumnWidthChanged(GridColumn column) => (Events[columnWidthChanged] as ColumnEventHandler)?.Invoke(this, new ColumnEventArgs(column));
        #endregion

        public override void Assign(BaseView v, bool copyEvents)
        {
            BeginUpdate();
            try
            {
                base.Assign(v, copyEvents);
                if (v is ColumnView cv)
                {
                    OptionsBehavior.Assign(cv.OptionsBehavior);
                    OptionsView.Assign(cv.OptionsView);
                    OptionsSelection.Assign(cv.OptionsSelection);
                    OptionsFilter.Assign(cv.OptionsFilter);
                    OptionsFind.Assign(cv.OptionsFind);
                    if (columns.Count == 0)
                        foreach (GridColumn c in cv.Columns) columns.Add(c.CreateCopy());
                }
            }
            finally { EndUpdate(); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && list is IBindingList bl) bl.ListChanged -= OnListChanged;
            base.Dispose(disposing);
        }
    }
}
