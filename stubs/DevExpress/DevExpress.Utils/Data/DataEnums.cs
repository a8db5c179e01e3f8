// Stands in for DevExpress.Data enumerations and small types (sort order, unbound column types, summary types).
using System;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
    public enum CustomSummaryProcess { Start, Calculate, Finalize }
    public enum UnboundExpressionMode { Default, Bound, UseDisplayText }

    public partial class UnboundColumnDataEventArgs : EventArgs
    {
        public object Value { get; set; }
        public bool IsGetData { get; set; }
        public bool IsSetData => !IsGetData;
        public int ListSourceRowIndex { get; set; }
        public object Row { get; set; }
    }

    public partial class CustomSummaryEventArgs : EventArgs
    {
        public CustomSummaryEventArgs() { }
        public CustomSummaryEventArgs(int rowHandle, object totalValue, object fieldValue, int groupRowHandle, CustomSummaryProcess summaryProcess, object item, int groupLevel)
        {
            RowHandle = rowHandle; TotalValue = totalValue; FieldValue = fieldValue; GroupRowHandle = groupRowHandle; SummaryProcess = summaryProcess; Item = item; GroupLevel = groupLevel;
        }
        public int RowHandle { get; set; }
        public object TotalValue { get; set; }
        public bool TotalValueReady { get; set; }
        public object FieldValue { get; set; }
        public int GroupRowHandle { get; set; }
        public CustomSummaryProcess SummaryProcess { get; set; }
        public object Item { get; set; }
        public int GroupLevel { get; set; }
        public bool IsGroupSummary => GroupRowHandle != 0;
        public bool IsTotalSummary => !IsGroupSummary;
        public object Row { get; set; }
        /// <summary>
        /// Always returns null in this stub, whatever field name is passed. The DevExpress class
        /// returns that field's value in the row being processed, so custom summary handlers that
        /// read other columns get nothing here.
        /// </summary>
        public object GetValue(string fieldName) => null;
    }
    public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);

    public partial class CustomSummaryExistEventArgs : EventArgs
    {
        public bool Exists { get; set; } = true;
        public int GroupRowHandle { get; set; }
        public int GroupLevel { get; set; }
        public object Item { get; set; }
        public bool IsGroupSummary => GroupRowHandle != 0;
        public bool IsTotalSummary => !IsGroupSummary;
    }
    public delegate void CustomSummaryExistEventHandler(object sender, CustomSummaryExistEventArgs e);

    public partial class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs() : this(System.ComponentModel.CollectionChangeAction.Refresh, int.MinValue) { }
        public SelectionChangedEventArgs(System.ComponentModel.CollectionChangeAction action, int controllerRow) { Action = action; ControllerRow = controllerRow; }
        public System.ComponentModel.CollectionChangeAction Action { get; }
        public int ControllerRow { get; }
    }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

namespace DevExpress.XtraGrid
{
    // Shared by the grid and the tree list (their columns' SortMode and the sort infos' GroupInterval), so they live with the data types.
    public enum ColumnGroupInterval { Default, Value, Date, DateMonth, DateYear, DateRange, Alphabetical, DisplayText, DateQuarter, DateWeekOfYear, DateWeekOfMonth }
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }
}
