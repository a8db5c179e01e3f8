// Stands in for more DevExpress.XtraGrid view members the 014 grid views use: the incremental-search text, the last valid
// filter and its restore, the sort data, the data-controller kind the data source needs, the default cell alignment, whether
// grouped columns are applied, master rows without details, the total summaries and a rows refresh.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Linq;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract partial class ColumnView
    {
        /// <summary>The text of the latest incremental search that found a row.</summary>
        protected string IncrementalText { get; set; } = string.Empty;

        private ViewFilter lastValidFilter;
        private CriteriaOperator lastValidCriteria;
        /// <summary>The filter known to apply without error; setting it keeps its criteria as they are now.</summary>
        protected ViewFilter LastValidFilter
        {
            get => lastValidFilter;
            set { lastValidFilter = value; lastValidCriteria = value?.Criteria; }
        }
        /// <summary>Puts the last valid filter back (none: the filter is cleared).</summary>
        protected void RestoreActiveFilter() => ActiveFilterCriteria = lastValidCriteria;

        /// <summary>The data controller's sort data (the culture its rows' texts are compared in).</summary>
        protected object SortData => DataController.SortData;

        /// <summary>The kind of data controller the current data source needs (CreateDataController reads it).</summary>
        protected DataControllerType requireDataControllerType = DataControllerType.Regular;
        protected virtual bool DisableCurrencyManager => false;
        private void CheckRequiredDataControllerType(object source)
        {
            var required = source is IListServer ? DataControllerType.ServerMode
                : DisableCurrencyManager ? DataControllerType.RegularNoCurrencyManager : DataControllerType.Regular;
            if (required == requireDataControllerType) return;
            requireDataControllerType = required;
            if (HasDataController) DestroyDataController();
        }

        /// <summary>The distinct values of a column over the rows, as its filter popup lists them (sorted; the callback, when given, gets them too).</summary>
        protected internal virtual object[] GetFilterPopupValues(GridColumn column, OperationCompleted completed)
        {
            if (column == null) return new object[0];
            var values = new System.Collections.Generic.List<object>();
            for (int h = 0; h < DataRowCount; h++)
            {
                var v = GetRowCellValue(h, column);
                if (!values.Any(x => Equals(x, v))) values.Add(v);
            }
            var result = values.OrderBy(v => v == null || v is DBNull ? 0 : 1).ThenBy(v => v as IComparable, System.Collections.Generic.Comparer<IComparable>.Default).ToArray();
            completed?.Invoke(result);
            return result;
        }

        /// <summary>Whether columns are made from the data source's fields when it is bound.</summary>
        protected virtual bool AllowAutoPopulateColumns => OptionsBehavior.AutoPopulateColumns && Columns.Count == 0;
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        private int appliedGroupCount;
        protected override void InitializeDataController()
        {
            base.InitializeDataController();
            if (OptionsBehavior is GridOptionsBehavior behavior) DataController.SummariesIgnoreNullValues = behavior.SummariesIgnoreNullValues;
        }
        /// <summary>Whether the grouping in SortInfo has been applied to the rows (groups are shown).</summary>
        protected bool HasGroupColumns() => appliedGroupCount > 0 && GroupCount > 0;
        /// <summary>Whether the rows were grouped when sorting and grouping were last applied (before the pending change).</summary>
        protected bool GetWasGrouped() => appliedGroupCount > 0;

        /// <summary>The alignment a cell takes when its appearance says Default: numbers and dates right, the rest left.</summary>
        protected virtual HorzAlignment GetRowCellDefaultAlignment(int rowHandle, GridColumn column, HorzAlignment currentAlignment)
        {
            if (currentAlignment != HorzAlignment.Default || column == null) return currentAlignment;
            var t = Nullable.GetUnderlyingType(column.ColumnType) ?? column.ColumnType;
            return t.IsPrimitive && t != typeof(bool) || t == typeof(decimal) || t == typeof(DateTime) ? HorzAlignment.Far : HorzAlignment.Near;
        }

        /// <summary>True when the row has no detail rows in any relation (of a relation list, or of its table's child relations).</summary>
        public virtual bool IsMasterRowEmpty(int rowHandle)
        {
            if (DataController.ListSource is IRelationList relations)
            {
                int index = GetDataSourceRowIndex(rowHandle);
                if (index < 0) return true;
                for (int r = 0; r < relations.RelationCount; r++) if (!relations.IsMasterRowEmpty(index, r)) return false;
                return true;
            }
            var row = GetDataRow(rowHandle);
            if (row == null) return true;
            return row.Table.ChildRelations.Cast<DataRelation>().All(r => row.GetChildRows(r).Length == 0);
        }

        /// <summary>The total (footer) summaries of the view's columns.</summary>
        protected GridSummaryItemCollection TotalSummary
        {
            get
            {
                var items = new GridSummaryItemCollection();
                foreach (GridColumn c in Columns) foreach (GridColumnSummaryItem i in c.Summary) items.Add(i);
                return items;
            }
        }

        /// <summary>Repaints the rows (and, when asked, puts the focused cell's value into the open editor again).</summary>
        protected void RefreshRows(bool updateEditorValue, bool updateRowsCache)
        {
            if (updateRowsCache) RefreshData();
            RefreshEditor(updateEditorValue);
            LayoutChanged();
        }
    }
}

namespace DevExpress.XtraGrid
{
    /// <summary>A collection of total summary items; it lists items that stay owned (and computed) by their columns.</summary>
    public class GridSummaryItemCollection : GridSummaryItemCollectionBase<GridSummaryItem>
    {
        protected override void OnInsertComplete(int index, object value) => Changed(CollectionChangeAction.Add, value);
        protected override void OnRemoveComplete(int index, object value) => Changed(CollectionChangeAction.Remove, value);
        protected override object CalcValue(GridSummaryItem item) => item.Owner?.CalcValue(item);
    }
}
