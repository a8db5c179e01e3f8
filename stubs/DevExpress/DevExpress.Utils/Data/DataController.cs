// Stands in for DevExpress.Data data controllers: a list source seen as rows and columns (values by row and field), with
// sort info, group info and the server-mode descriptors the grid screens build.
using System;
using DevExpress.XtraGrid;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Data.Helpers;

namespace DevExpress.Data
{
    /// <summary>A column of the list source: its name and the property descriptor that reads it.</summary>
    public partial class DataColumnInfo
    {
        public DataColumnInfo(PropertyDescriptor descriptor) { PropertyDescriptor = descriptor; Name = descriptor?.Name; }
        public DataColumnInfo(DataColumnInfo source) : this(source?.PropertyDescriptor) { }
        public PropertyDescriptor PropertyDescriptor { get; }
        public string Name { get; }
        public string FieldName => Name;
        public IComparer CustomComparer { get; set; }
        public string Caption => PropertyDescriptor?.DisplayName ?? Name;
        public Type Type => PropertyDescriptor?.PropertyType ?? typeof(object);
        public bool ReadOnly => PropertyDescriptor?.IsReadOnly ?? true;
        public int Index { get; internal set; }
        public bool Unbound { get; set; }
        public UnboundColumnType UnboundType { get; set; }
        public override string ToString() => Name;
    }

    public partial class DataColumnInfoCollection : CollectionBase
    {
        public DataColumnInfo this[int index] => (DataColumnInfo)List[index];
        public DataColumnInfo this[string name] { get { foreach (DataColumnInfo c in List) if (string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)) return c; return null; } }
        public int Add(DataColumnInfo column) { column.Index = Count; return List.Add(column); }
        public int IndexOf(DataColumnInfo column) => List.IndexOf(column);
        public DataColumnInfo GetColumnInfo(string name) => this[name];
    }

    public partial class ListSourceGroupInfo
    {
        public int Level { get; set; }
        public object GroupValue { get; set; }
        public int ChildDataRowCount { get; set; }
        public List<ListSourceGroupInfo> ChildrenGroups { get; set; } = new List<ListSourceGroupInfo>();
        public virtual List<object> Summary { get; } = new List<object>();
    }

    public partial class GroupRowInfo
    {
        public GroupRowInfo() { }
        public GroupRowInfo(byte level, int childControllerRow, GroupRowInfo parentGroup) { Level = level; ChildControllerRow = childControllerRow; ParentGroup = parentGroup; }
        public byte Level { get; set; }
        public int ChildControllerRow { get; set; }
        public int ChildControllerRowCount { get; set; }
        public GroupRowInfo ParentGroup { get; set; }
        public int Handle { get; set; }
        public bool Expanded { get; set; }
        public object GroupValue { get; set; }
    }

    public partial class SummaryItem
    {
        public SummaryItem() { }
        public SummaryItem(string fieldName, SummaryItemType summaryType) { FieldName = fieldName; SummaryType = summaryType; }
        public string FieldName { get; set; }
        public SummaryItemType SummaryType { get; set; }
        public object Tag { get; set; }
        public object SummaryValue { get; set; }
    }
    public enum SummaryMode { Mixed, AllRows, Selection, Standard }
    /// <summary>The kind of data controller a view needs for its data source.</summary>
    public enum DataControllerType { Regular, RegularNoCurrencyManager, ServerMode }
    public delegate void OperationCompleted(object arguments);

    /// <summary>A list whose rows have detail lists (master-detail): per row, one detail list for each relation.</summary>
    public interface IRelationList
    {
        int RelationCount { get; }
        IList GetDetailList(int index, int relationIndex);
        string GetRelationName(int index, int relationIndex);
        bool IsMasterRowEmpty(int index, int relationIndex);
    }

    public interface IListServer : IList
    {
        event EventHandler<ServerModeInconsistencyDetectedEventArgs> InconsistencyDetected;
        event EventHandler<ServerModeExceptionThrownEventArgs> ExceptionThrown;
        void Apply(CriteriaOperator filterCriteria, ICollection<ServerModeOrderDescriptor[]> sortInfo, int groupCount, ICollection<ServerModeSummaryDescriptor> groupSummaryInfo, ICollection<ServerModeSummaryDescriptor> totalSummaryInfo);
        List<ListSourceGroupInfo> GetGroupInfo(ListSourceGroupInfo parentGroup);
        int GetRowIndexByKey(object key);
        object GetRowKey(int index);
        List<object> GetTotalSummary();
        object[] GetUniqueColumnValues(CriteriaOperator expression, int maxCount, bool includeFilteredOut);
        int FindIncremental(CriteriaOperator expression, string value, int startIndex, bool searchUp, bool ignoreStartRow, bool allowLoop);
        int LocateByValue(CriteriaOperator expression, object value, int startIndex, bool searchUp);
        void Refresh();
    }

    public class ServerModeInconsistencyDetectedEventArgs : EventArgs { public bool Handled { get; set; } public string Message { get; set; } }
    public class ServerModeExceptionThrownEventArgs : EventArgs
    {
        public ServerModeExceptionThrownEventArgs(Exception exception) { Exception = exception; }
        public Exception Exception { get; }
    }

    /// <summary>A summary a server-mode source computes: an expression and its aggregate.</summary>
    public partial class ServerModeSummaryDescriptor
    {
        public ServerModeSummaryDescriptor(CriteriaOperator summaryExpression, Aggregate summaryType) { SummaryExpression = summaryExpression; SummaryType = summaryType; }
        public CriteriaOperator SummaryExpression { get; }
        public Aggregate SummaryType { get; }
        public override string ToString() => SummaryType + "(" + CriteriaOperator.ToString(SummaryExpression) + ")";
    }

    /// <summary>A sort a server-mode source applies: an expression and its direction.</summary>
    public partial class ServerModeOrderDescriptor
    {
        public ServerModeOrderDescriptor(CriteriaOperator sortExpression, bool isDesc) { SortExpression = sortExpression; IsDesc = isDesc; }
        public CriteriaOperator SortExpression { get; }
        public bool IsDesc { get; }
    }

    /// <summary>The list-source row of each visible index, as its mapper gives it (a mapper may answer a negative row for an
    /// index it leaves out).</summary>
    public partial class VisibleListSourceRowCollection
    {
        private DevExpress.Data.Helpers.VisibleToSourceRowsMapper _Mapper = new DevExpress.Data.Helpers.VisibleToSourceRowsMapper();
        private List<int> Rows => _Mapper.RowList;
        public int VisibleRowCount => _Mapper.Count;
        public int GetListSourceRow(int visibleIndex) => visibleIndex >= 0 && visibleIndex < _Mapper.Count ? _Mapper.GetListSourceIndex(visibleIndex) : -1;
        public int GetVisibleIndex(int listSourceRow) => Rows.IndexOf(listSourceRow);
        internal void Reset(IEnumerable<int> order) => _Mapper = new DevExpress.Data.Helpers.VisibleToSourceRowsMapper(order);
        internal void Move(int from, int to)
        {
            var rows = Rows;
            if (from < 0 || from >= rows.Count || to < 0 || to >= rows.Count || from == to) return;
            int row = rows[from]; rows.RemoveAt(from); rows.Insert(to, row);
        }
        public void ForceNonIdentity() { }
        /// <summary>A copy of the row order.</summary>
        public VisibleListSourceRowCollection CloneThatWouldBeForSureModifiedAndOrForgottenBeforeAnythingHappensToOriginal() =>
            new VisibleListSourceRowCollection { _Mapper = new DevExpress.Data.Helpers.VisibleToSourceRowsMapper(_Mapper.GetRows()) };
    }

    /// <summary>The rows of a list source (IList, DataTable/DataView, IListSource) with their column values.</summary>
    public partial class DataControllerBase : IDisposable
    {
        private object dataSource;
        private IList listSource;
        private int updateCount;

        public DataControllerBase() { Columns = new DataColumnInfoCollection(); }

        public DataColumnInfoCollection Columns { get; }
        /// <summary>The view that shows the controller's rows (set by the view that owns the controller).</summary>
        public IDataControllerVisualClient VisualClient { get; set; }
        public bool KeepFocusedRowOnUpdate { get; set; } = true;
        public IList ListSource => listSource;
        public object DataSource { get => dataSource; set => SetDataSource(value); }
        public bool IsUpdateLocked => updateCount > 0;
        public int ListSourceRowCount => listSource?.Count ?? 0;

        public event ListChangedEventHandler ListChanged;
        public event ListChangedEventHandler BeforeListChanged;

        protected virtual void SetDataSource(object value)
        {
            if (listSource is IBindingList old) old.ListChanged -= OnSourceListChanged;
            dataSource = value;
            var ds = value;
            if (ds is IListSource ls) ds = ls.GetList();
            listSource = ds as IList ?? (ds is IEnumerable e ? e.Cast<object>().ToList() : null);
            if (listSource is IBindingList bl) bl.ListChanged += OnSourceListChanged;
            RePopulateColumns();
            OnDataSourceChanged(new DataSourceInfo(value));
        }

        private void OnSourceListChanged(object sender, ListChangedEventArgs e)
        {
            BeforeListChanged?.Invoke(this, e);
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted || e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
                RePopulateColumns();
            OnDataSourceChanged(new DataSourceInfo(dataSource));
            ListChanged?.Invoke(this, e);
        }

        protected virtual void OnDataSourceChanged(DataSourceInfo dataSourceInfo = null) { }

        /// <summary>Reads the columns again from the list source's item properties.</summary>
        public virtual void RePopulateColumns()
        {
            Columns.Clear();
            PropertyDescriptorCollection props = null;
            if (listSource is ITypedList typed) props = typed.GetItemProperties(null);
            else if (listSource != null && listSource.Count > 0 && listSource[0] != null) props = TypeDescriptor.GetProperties(listSource[0]);
            else if (listSource != null)
            {
                var itemType = listSource.GetType().GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>)).Select(i => i.GetGenericArguments()[0]).FirstOrDefault();
                if (itemType != null) props = TypeDescriptor.GetProperties(itemType);
            }
            if (props == null) return;
            foreach (PropertyDescriptor p in props) Columns.Add(new DataColumnInfo(p));
        }

        public object GetListSourceRow(int listSourceRow) => listSource != null && listSourceRow >= 0 && listSourceRow < listSource.Count ? listSource[listSourceRow] : null;
        public object GetListSourceRowValue(int listSourceRow, string fieldName)
        {
            var row = GetListSourceRow(listSourceRow);
            var column = Columns[fieldName];
            return row == null || column == null ? null : column.PropertyDescriptor.GetValue(row);
        }
        public object GetListSourceRowValue(int listSourceRow, int column) =>
            column >= 0 && column < Columns.Count ? GetListSourceRowValue(listSourceRow, Columns[column].Name) : null;
        public void SetListSourceRowValue(int listSourceRow, string fieldName, object value)
        {
            var row = GetListSourceRow(listSourceRow);
            var column = Columns[fieldName];
            if (row != null && column != null && !column.ReadOnly) column.PropertyDescriptor.SetValue(row, value);
        }

        public virtual void BeginUpdate() => updateCount++;
        public virtual void EndUpdate() { if (updateCount > 0 && --updateCount == 0) OnDataSourceChanged(new DataSourceInfo(dataSource)); }
        public virtual void Dispose() { if (listSource is IBindingList bl) bl.ListChanged -= OnSourceListChanged; }
    }

    /// <summary>Rows in display order (sorted by the sort info); row handles are the visible indexes.</summary>
    public partial class BaseGridController : DataControllerBase
    {
        private VisibleListSourceRowCollection visibleListSourceRows = new VisibleListSourceRowCollection();
        private VisibleListSourceRowCollection visibleRows => visibleListSourceRows;
        private DataColumnSortInfoCollection sortInfo = new DataColumnSortInfoCollection(null, 0);
        private string filterExpression = string.Empty;
        private int sortUpdateCount;

        public const int InvalidRow = int.MinValue + 1;
        public VisibleListSourceRowCollection VisibleListSourceRows => visibleRows;
        public int VisibleListSourceRowCount => visibleRows.VisibleRowCount;
        public int VisibleCount => visibleRows.VisibleRowCount;
        /// <summary>
        /// Always 0 in this stub, so no group rows are ever built, even when the sort info has a
        /// group count. In DevExpress, a grouped controller reports its group rows here.
        /// </summary>
        public int GroupRowCount => 0;
        public int CurrentControllerRow { get; set; }
        public object CurrentControllerRowObject => GetRow(CurrentControllerRow);
        public bool AllowCurrentControllerRow { get; set; } = true;
        public bool IsNewItemRowEditing { get; protected set; }
        public bool IsCurrentRowEditing { get; protected set; }
        public DataColumnSortInfoCollection SortInfo => sortInfo;
        private readonly SortRowsData sortData = new SortRowsData(System.Globalization.CultureInfo.CurrentCulture);
        /// <summary>How the rows are compared when sorted (texts by the sort culture).</summary>
        public BaseFilterData SortData => sortData;
        /// <summary>Null values are left out of Count and Average when set.</summary>
        public bool SummariesIgnoreNullValues { get; set; }
        /// <summary>The total summaries CalcSummary() computes.</summary>
        public List<SummaryItem> TotalSummary { get; } = new List<SummaryItem>();
        /// <summary>The row filter (criteria text); the rows are filtered again when it changes.</summary>
        public string FilterExpression
        {
            get => filterExpression;
            set { value = value ?? string.Empty; if (value == filterExpression) return; filterExpression = value; OnFilterExpressionChanged(); }
        }
        /// <summary>
        /// In this stub, a new filter only sorts the rows again and leaves every row visible. In
        /// DevExpress, a new filter expression hides the rows its criteria reject.
        /// </summary>
        protected virtual void OnFilterExpressionChanged() => DoRefresh(false);
        public bool IsColumnValid(int column) => column >= 0 && column < Columns.Count;
        /// <summary>Ends the edit of the current row (its values are already in the list source).</summary>
        protected virtual void StopCurrentRowEditCore() => EndCurrentRowEdit();
        /// <summary>Moves the visible row at controllerRow to the position newControllerRow.</summary>
        protected void VisibleListSourceRowMove(int controllerRow, ref int newControllerRow, GroupRowInfo groupRow, bool updateFocus)
        {
            visibleRows.Move(controllerRow, newControllerRow);
            newControllerRow = Math.Max(0, Math.Min(newControllerRow, VisibleCount - 1));
        }

        private BaseDataControllerHelper helper;
        protected override void OnDataSourceChanged(DataSourceInfo dataSourceInfo = null) => DoRefresh(true);
        public BaseDataControllerHelper Helper => helper ?? (helper = CreateHelper());
        protected virtual BaseDataControllerHelper CreateHelper() => new BaseDataControllerHelper(this);
        protected virtual void DoRefresh(bool useRowsKeeper) => DoSortRows();
        protected virtual void DoSortRows() => DoSort();
        protected virtual void SetRowValueCore(int controllerRow, int column, object value) =>
            SetListSourceRowValue(GetListSourceRowIndex(controllerRow), Columns[column].Name, value);
        public void SetRowValue(int controllerRow, string fieldName, object value) { var c = Columns[fieldName]; if (c != null) SetRowValueCore(controllerRow, c.Index, value); }
        /// <summary>Computes the total summaries into their SummaryValue.</summary>
        public virtual void UpdateTotalSummary(List<SummaryItem> changedItems, bool forceRaiseSummaryChanged = false)
        {
            foreach (var item in changedItems) item.SummaryValue = CalcSummary(item.SummaryType, item.FieldName);
        }

        /// <summary>
        /// The summary sort info is ignored here. The group count is only kept in the new sort
        /// collection, and the rows are sorted as flat rows. DevExpress groups the rows by the
        /// first columns and can order the groups by their summaries.
        /// </summary>
        public virtual void UpdateSortGroup(DataColumnSortInfo[] columns, int groupCount, SummarySortInfo[] summarySortInfo)
        {
            sortInfo = new DataColumnSortInfoCollection(columns, groupCount);
            DoSortRows();
        }
        public void BeginSortUpdate() => sortUpdateCount++;
        public void EndSortUpdate() { if (sortUpdateCount > 0 && --sortUpdateCount == 0) DoSortRows(); }

        /// <summary>Orders the list source rows by the sort columns.</summary>
        protected virtual void DoSort()
        {
            if (sortUpdateCount > 0) return;
            var order = Enumerable.Range(0, ListSourceRowCount).ToList();
            var sorts = sortInfo.Where(s => s.ColumnInfo != null && s.SortOrder != ColumnSortOrder.None).ToList();
            if (sorts.Count > 0)
            {
                order.Sort((a, b) =>
                {
                    foreach (var s in sorts)
                    {
                        var c = sortData.CompareValues(Normalize(GetListSourceRowValue(a, s.ColumnInfo.Name)), Normalize(GetListSourceRowValue(b, s.ColumnInfo.Name)));
                        if (c != 0) return s.SortOrder == ColumnSortOrder.Descending ? -c : c;
                    }
                    return a.CompareTo(b);
                });
            }
            visibleRows.Reset(order);
        }
        private static object Normalize(object v) => v is DBNull ? null : v;

        public int GetListSourceRowIndex(int controllerRow) => visibleRows.GetListSourceRow(controllerRow);
        public int GetControllerRow(int listSourceRow) => visibleRows.GetVisibleIndex(listSourceRow);
        public int GetControllerRowHandle(int visibleIndex) => visibleIndex >= 0 && visibleIndex < VisibleCount ? visibleIndex : InvalidRow;
        public object GetRow(int controllerRow) => GetListSourceRow(GetListSourceRowIndex(controllerRow));
        public object GetRowValue(int controllerRow, string fieldName) => GetListSourceRowValue(GetListSourceRowIndex(controllerRow), fieldName);
        /// <summary>
        /// Always null in this stub, which has no group rows. In DevExpress, this gives the value
        /// the group row was formed by.
        /// </summary>
        public object GetGroupRowValue(int groupRowHandle) => null;
        public object GetGroupRowValue(int groupRowHandle, DataColumnInfo column) => GetGroupRowValue(groupRowHandle);
        public bool IsGroupRowHandle(int controllerRow) => controllerRow < 0 && controllerRow != InvalidRow;
        public IList GetVisibleRows() => Enumerable.Range(0, VisibleCount).Select(GetRow).ToList();
        public int FindRowByValue(string fieldName, object value)
        {
            for (int i = 0; i < VisibleCount; i++) if (Equals(GetRowValue(i, fieldName), value)) return i;
            return InvalidRow;
        }
        public int FindRowByRowValue(object row) => FindRowByRowValue(row, 0);
        /// <summary>The first row from startRow (a negative start: from the first row) that holds the object.</summary>
        public int FindRowByRowValue(object row, int startRow)
        {
            for (int i = Math.Max(0, startRow); i < VisibleCount; i++) if (Equals(GetRow(i), row)) return i;
            return InvalidRow;
        }
        public bool EndCurrentRowEdit() { IsCurrentRowEditing = false; IsNewItemRowEditing = false; return true; }
        public bool EndCurrentRowEdit(bool force) => EndCurrentRowEdit();
        public void CancelCurrentRowEdit() { IsCurrentRowEditing = false; IsNewItemRowEditing = false; }

        /// <summary>
        /// The group argument and the mode are ignored here, so every group gets the total over all
        /// visible rows. In DevExpress, a group summary covers only that group's rows.
        /// </summary>
        protected virtual Func<GroupRowInfo, object> GetCalcSummaryValueFunc(SummaryItem summary, SummaryMode mode = default(SummaryMode)) =>
            group => CalcSummary(summary.SummaryType, summary.FieldName);
        protected virtual Func<GroupRowInfo, Tuple<object, bool>> GetCalcSummaryInfoFunc(SummaryItem summary, SummaryMode mode) =>
            group => Tuple.Create(CalcSummary(summary.SummaryType, summary.FieldName), true);

        /// <summary>Computes the total summaries again.</summary>
        public virtual void CalcSummary() => UpdateTotalSummary(TotalSummary, true);

        /// <summary>The summary of a field over the visible rows; rows without a value count in Count and Average unless SummariesIgnoreNullValues.</summary>
        public object CalcSummary(SummaryItemType type, string fieldName)
        {
            // Visible rows the row mapper leaves out (a negative list-source row) do not count.
            var counted = Enumerable.Range(0, VisibleCount).Where(i => visibleListSourceRows.GetListSourceRow(i) >= 0).ToList();
            var values = counted.Select(i => GetRowValue(i, fieldName)).Where(v => v != null && !(v is DBNull)).ToList();
            int rows = SummariesIgnoreNullValues ? values.Count : counted.Count;
            switch (type)
            {
                case SummaryItemType.Count: return rows;
                case SummaryItemType.Sum: return values.Sum(v => Convert.ToDecimal(v));
                case SummaryItemType.Average: return rows == 0 ? (object)null : values.Sum(v => Convert.ToDecimal(v)) / rows;
                case SummaryItemType.Min: return values.Count == 0 ? null : values.Min();
                case SummaryItemType.Max: return values.Count == 0 ? null : values.Max();
                default: return null;
            }
        }
    }

    public partial class GridDataController : BaseGridController { }
    public partial class CurrencyDataController : GridDataController { }
    public partial class ServerModeDataController : BaseGridController
    {
        /// <summary>The list source as a server-mode list (null when it is a plain list).</summary>
        public IListServer ListSourceEx => ListSource as IListServer;
    }

    /// <summary>The view a data controller serves.</summary>
    public interface IDataControllerVisualClient { }
}

namespace DevExpress.Data.Helpers
{
    /// <summary>The data a sort or filter pass works with: the culture texts are compared in.</summary>
    public abstract partial class BaseFilterData
    {
        private System.Globalization.CultureInfo culture;
        protected BaseFilterData(System.Globalization.CultureInfo culture) { this.culture = culture ?? System.Globalization.CultureInfo.CurrentCulture; }
        protected System.Globalization.CultureInfo Culture => culture;
        /// <summary>Orders two values: nulls first, texts by the culture's rules, other values by their own comparison.</summary>
        public virtual int CompareValues(object a, object b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            if (a is string sa && b is string sb) return culture.CompareInfo.Compare(sa, sb, System.Globalization.CompareOptions.IgnoreCase);
            return Comparer.Default.Compare(a, b);
        }
    }

    /// <summary>The sort data of a data controller.</summary>
    public sealed class SortRowsData : BaseFilterData
    {
        public SortRowsData(System.Globalization.CultureInfo culture) : base(culture) { }
    }

    public partial class DataColumnSortInfo
    {
        public DataColumnSortInfo(DataColumnInfo columnInfo) : this(columnInfo, ColumnSortOrder.Ascending) { }
        public DataColumnSortInfo(DataColumnInfo columnInfo, ColumnSortOrder sortOrder) : this(columnInfo, sortOrder, ColumnGroupInterval.Default) { }
        public DataColumnSortInfo(DataColumnInfo columnInfo, ColumnSortOrder sortOrder, ColumnGroupInterval groupInterval) { ColumnInfo = columnInfo; SortOrder = sortOrder; GroupInterval = groupInterval; }
        public DataColumnInfo ColumnInfo { get; }
        public ColumnSortOrder SortOrder { get; set; }
        public ColumnGroupInterval GroupInterval { get; set; }
    }

    public partial class SummarySortInfo
    {
        public SummarySortInfo(SummaryItem summaryItem, int groupLevel, ColumnSortOrder sortOrder) { SummaryItem = summaryItem; GroupLevel = groupLevel; SortOrder = sortOrder; }
        public SummaryItem SummaryItem { get; }
        public int GroupLevel { get; }
        public ColumnSortOrder SortOrder { get; }
    }

    public partial class VisibleToSourceRowsMapper { }

    /// <summary>The sort columns of a controller; the first GroupCount of them group the rows.</summary>
    public partial class DataColumnSortInfoCollection : IEnumerable<DataColumnSortInfo>
    {
        private readonly List<DataColumnSortInfo> items;
        public DataColumnSortInfoCollection(IEnumerable<DataColumnSortInfo> items, int groupCount)
        {
            this.items = (items ?? Enumerable.Empty<DataColumnSortInfo>()).Where(i => i != null).ToList();
            GroupCount = Math.Max(0, Math.Min(groupCount, this.items.Count));
        }
        public int Count => items.Count;
        public int GroupCount { get; }
        public DataColumnSortInfo this[int index] => items[index];
        public DataColumnSortInfo[] ToArray() => items.ToArray();
        public static implicit operator DataColumnSortInfo[](DataColumnSortInfoCollection collection) => collection?.ToArray();
        public IEnumerator<DataColumnSortInfo> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>What changed when a controller's data source changed.</summary>
    public partial class DataSourceInfo
    {
        public DataSourceInfo(object dataSource) { DataSource = dataSource; }
        public object DataSource { get; }
    }

    public partial class BaseDataControllerHelper
    {
        public BaseDataControllerHelper(DataControllerBase controller) { Controller = controller; }
        public DataControllerBase Controller { get; }
        public virtual object GetRowValue(int listSourceRow, DataColumnInfo columnInfo, OperationCompleted completed, bool userHandler) =>
            columnInfo == null ? null : Controller.GetListSourceRowValue(listSourceRow, columnInfo.Name);
        public object GetRowValue(int listSourceRow, DataColumnInfo columnInfo) => GetRowValue(listSourceRow, columnInfo, null, false);
        public virtual void SetRowValue(int listSourceRow, int column, object value)
        {
            if (column >= 0 && column < Controller.Columns.Count) Controller.SetListSourceRowValue(listSourceRow, Controller.Columns[column].Name, value);
        }
    }
}

namespace DevExpress.Data.Utils
{
    /// <summary>The data annotation attributes of a column (display format, data type, ...), read from the property.</summary>
    public partial class AnnotationAttributes
    {
        public AnnotationAttributes() { }
        public AnnotationAttributes(PropertyDescriptor descriptor)
        {
            if (descriptor == null) return;
            foreach (Attribute a in descriptor.Attributes)
            {
                if (a is System.ComponentModel.DataAnnotations.DataTypeAttribute dt) DataType = dt.DataType;
                else if (a is System.ComponentModel.DataAnnotations.DisplayFormatAttribute df) DisplayFormat = df.DataFormatString;
            }
        }
        public System.ComponentModel.DataAnnotations.DataType? DataType { get; set; }
        public string DisplayFormat { get; set; }
        public static void Reset() { }
    }
}

namespace DevExpress.Data.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>The index of the first item the predicate accepts (-1 when none does).</summary>
        public static int FindIndex<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            int i = 0;
            foreach (var item in source) { if (predicate(item)) return i; i++; }
            return -1;
        }
    }
}
namespace DevExpress.Data.Filtering.Exceptions { internal static class ExceptionsNamespace { } }
namespace DevExpress.Data.Linq { internal static class LinqNamespace { } }
namespace DevExpress.Data.Access { internal static class AccessNamespace { } }
namespace DevExpress.Data.ExpressionEditor { internal static class ExpressionEditorNamespace { } }
