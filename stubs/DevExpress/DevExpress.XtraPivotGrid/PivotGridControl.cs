// Stands in for DevExpress.XtraPivotGrid: PivotGridControl sums the data field of its data source's rows (filtered by the
// filter fields) by the values of its row and column fields and shows the table in a DataGridView; display texts go
// through the FieldValueDisplayText and CustomCellDisplayText events; a cell double click hands the cell's rows over.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraPivotGrid
{
    public enum PivotArea { RowArea, ColumnArea, FilterArea, DataArea }
    public enum PivotFilterType { Excluded, Included }
    public enum PivotGroupInterval { Default, Date, DateDay, DateDayOfWeek, DateDayOfYear, DateWeekOfMonth, DateWeekOfYear, DateMonth, DateQuarter, DateYear, YearAge, MonthAge, WeekAge, DayAge, Alphabetical, Numeric, Hour, Custom }
    /// <summary>
    /// This stub offers only five summary types; DevExpress also has others, such as StdDev, Var
    /// and Custom.
    /// </summary>
    public enum PivotSummaryType { Count, Sum, Min, Max, Average }

    /// <summary>The values a filter field lets through (or keeps out).</summary>
    public class PivotGridFieldFilterValues : List<object>
    {
        public PivotFilterType FilterType { get; set; }
        public bool Passes(object value)
        {
            if (Count == 0) return true;
            bool listed = this.Any(v => Equals(Convert.ToString(v), Convert.ToString(value)));
            return FilterType == PivotFilterType.Included ? listed : !listed;
        }
    }

    public class PivotGridField
    {
        public PivotGridField() { }
        public PivotGridField(string fieldName, PivotArea area) { FieldName = fieldName; Area = area; Name = fieldName; Caption = fieldName; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public string Caption { get; set; }
        public PivotArea Area { get; set; }
        public int AreaIndex { get; set; } = -1;
        public bool Visible { get; set; } = true;
        public PivotGroupInterval GroupInterval { get; set; }
        public PivotSummaryType SummaryType { get; set; } = PivotSummaryType.Sum;
        public FormatInfo CellFormat { get; } = new FormatInfo();
        public FormatInfo ValueFormat { get; } = new FormatInfo();
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
        public string UnboundFieldName { get; set; }
        public PivotGridFieldFilterValues FilterValues { get; } = new PivotGridFieldFilterValues();
        public object Tag { get; set; }
        public override string ToString() => Caption;
    }

    public class PivotGridFieldCollection : List<PivotGridField>
    {
        private readonly PivotGridControl owner;
        internal PivotGridFieldCollection(PivotGridControl owner) { this.owner = owner; }
        public new void Add(PivotGridField field) { base.Add(field); owner.RefreshData(); }
        public PivotGridField Add(string fieldName, PivotArea area) { var f = new PivotGridField(fieldName, area); Add(f); return f; }
        public void AddRange(PivotGridField[] fields) { base.AddRange(fields); owner.RefreshData(); }
        public PivotGridField this[string name] => this.FirstOrDefault(f => f.Name == name || f.FieldName == name);
    }

    public delegate void PivotFieldDisplayTextEventHandler(object sender, PivotFieldDisplayTextEventArgs e);
    public class PivotFieldDisplayTextEventArgs : EventArgs
    {
        public PivotFieldDisplayTextEventArgs(PivotGridField field, object value) { Field = field; Value = value; DisplayText = Convert.ToString(value); }
        public PivotGridField Field { get; }
        public object Value { get; }
        public string DisplayText { get; set; }
        public bool IsColumn => Field?.Area == PivotArea.ColumnArea;
    }
    public delegate void PivotCellDisplayTextEventHandler(object sender, PivotCellDisplayTextEventArgs e);
    public class PivotCellDisplayTextEventArgs : EventArgs
    {
        public PivotCellDisplayTextEventArgs(PivotGridField dataField, object value, PivotGridField rowField, PivotGridField columnField) { DataField = dataField; Value = value; RowField = rowField; ColumnField = columnField; DisplayText = Convert.ToString(value); }
        public PivotGridField DataField { get; }
        public PivotGridField RowField { get; }
        public PivotGridField ColumnField { get; }
        public object Value { get; }
        public string DisplayText { get; set; }
    }
    public delegate void CustomFieldDataEventHandler(object sender, CustomFieldDataEventArgs e);
    public class CustomFieldDataEventArgs : EventArgs
    {
        private readonly object row;
        internal CustomFieldDataEventArgs(PivotGridField field, object row, int index) { Field = field; this.row = row; ListSourceRowIndex = index; }
        public PivotGridField Field { get; }
        public int ListSourceRowIndex { get; }
        public object Value { get; set; }
        public object GetListSourceColumnValue(string columnName) => PivotGridControl.RawField(row, columnName);
    }
    public delegate void PivotCellEventHandler(object sender, PivotCellEventArgs e);
    public class PivotCellEventArgs : EventArgs
    {
        private readonly IList<object> rows;
        internal PivotCellEventArgs(IList<object> rows, object value, int rowIndex, int columnIndex) { this.rows = rows; Value = value; RowIndex = rowIndex; ColumnIndex = columnIndex; }
        public object Value { get; }
        public int RowIndex { get; }
        public int ColumnIndex { get; }
        /// <summary>The source rows summed into the cell, as a table.</summary>
        public DataTable CreateDrillDownDataSource()
        {
            DataTable table = null;
            foreach (object r in rows)
            {
                if (r is DataRowView drv)
                {
                    if (table == null) table = drv.Row.Table.Clone();
                    table.ImportRow(drv.Row);
                }
            }
            return table ?? new DataTable();
        }
    }

    /// <summary>A pivot table of its data source in a DataGridView.</summary>
    public class PivotGridControl : DataGridView, ISupportInitialize
    {
        private static readonly object customCellDisplayText = new object(), customUnboundFieldData = new object(), fieldValueDisplayText = new object(), cellDoubleClick = new object();
        private object dataSource;
        private int initCount;
        private readonly Dictionary<Tuple<int, int>, List<object>> cellRows = new Dictionary<Tuple<int, int>, List<object>>();

        public PivotGridControl()
        {
            Fields = new PivotGridFieldCollection(this);
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
        }

        public PivotGridFieldCollection Fields { get; }
        public new object DataSource { get => dataSource; set { dataSource = value; RefreshData(); } }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);

        public event PivotCellDisplayTextEventHandler CustomCellDisplayText { add => Events.AddHandler(customCellDisplayText, value); remove => Events.RemoveHandler(customCellDisplayText, value); }
        public event CustomFieldDataEventHandler CustomUnboundFieldData { add => Events.AddHandler(customUnboundFieldData, value); remove => Events.RemoveHandler(customUnboundFieldData, value); }
        public event PivotFieldDisplayTextEventHandler FieldValueDisplayText { add => Events.AddHandler(fieldValueDisplayText, value); remove => Events.RemoveHandler(fieldValueDisplayText, value); }
        public event PivotCellEventHandler CellDoubleClick { add => Events.AddHandler(cellDoubleClick, value); remove => Events.RemoveHandler(cellDoubleClick, value); }

        internal static object RawField(object row, string member)
        {
            if (row is DataRowView drv) return drv.Row.Table.Columns.Contains(member) && drv[member] != DBNull.Value ? drv[member] : null;
            return row == null ? null : TypeDescriptor.GetProperties(row)[member]?.GetValue(row);
        }

        private object FieldValue(PivotGridField f, object row, int index)
        {
            object v;
            if (f.UnboundType != DevExpress.Data.UnboundColumnType.Bound)
            {
                var e = new CustomFieldDataEventArgs(f, row, index);
                (Events[customUnboundFieldData] as CustomFieldDataEventHandler)?.Invoke(this, e);
                v = e.Value;
            }
            else v = RawField(row, f.FieldName);
            // Only the DateYear, DateMonth, DateQuarter and Date intervals group values in this
            // stub; every other interval, such as DateDayOfWeek or Alphabetical, leaves the value
            // ungrouped, whereas DevExpress applies each of them.
            if (v is DateTime d)
            {
                if (f.GroupInterval == PivotGroupInterval.DateYear) return d.Year;
                if (f.GroupInterval == PivotGroupInterval.DateMonth) return d.Month;
                if (f.GroupInterval == PivotGroupInterval.DateQuarter) return (d.Month - 1) / 3 + 1;
                if (f.GroupInterval == PivotGroupInterval.Date) return d.Date;
            }
            return v;
        }

        private string ValueText(PivotGridField f, object value)
        {
            var e = new PivotFieldDisplayTextEventArgs(f, value);
            (Events[fieldValueDisplayText] as PivotFieldDisplayTextEventHandler)?.Invoke(this, e);
            return e.DisplayText;
        }

        /// <summary>Rebuilds the table: one line per row-field values, one column per column-field values and data field.</summary>
        public void RefreshData()
        {
            if (initCount > 0) return;
            Columns.Clear();
            Rows.Clear();
            cellRows.Clear();
            IList rows = dataSource is DataTable dt ? dt.DefaultView : dataSource is IListSource ls ? ls.GetList() : dataSource as IList;
            if (rows == null) return;
            var visible = Fields.Where(f => f.Visible).ToList();
            var rowFields = visible.Where(f => f.Area == PivotArea.RowArea).OrderBy(f => f.AreaIndex).ToList();
            var colFields = visible.Where(f => f.Area == PivotArea.ColumnArea).OrderBy(f => f.AreaIndex).ToList();
            var dataFields = visible.Where(f => f.Area == PivotArea.DataArea).OrderBy(f => f.AreaIndex).ToList();
            var filters = visible.Where(f => f.Area == PivotArea.FilterArea).ToList();
            var source = new List<Tuple<object, int>>();
            for (int i = 0; i < rows.Count; i++)
                if (filters.All(f => f.FilterValues.Passes(FieldValue(f, rows[i], i)))) source.Add(Tuple.Create(rows[i], i));

            string Key(IEnumerable<PivotGridField> fs, object r, int i) => string.Join(" | ", fs.Select(f => ValueText(f, FieldValue(f, r, i))));
            // Row and column values are ordered by their display text here, so "10" comes before
            // "9"; DevExpress sorts field values by the values themselves by default.
            List<string> rowKeys = source.Select(s => Key(rowFields, s.Item1, s.Item2)).Distinct().OrderBy(k => k).ToList();
            List<string> colKeys = source.Select(s => Key(colFields, s.Item1, s.Item2)).Distinct().OrderBy(k => k).ToList();
            // With no data field this stub shows an empty grid, while DevExpress still lays out
            // the row and column field values.
            if (dataFields.Count == 0) return;

            Columns.Add("row", string.Join(" / ", rowFields.Select(f => f.Caption)));
            foreach (string ck in colKeys) foreach (PivotGridField df in dataFields) Columns.Add(ck + df.Name, (ck.Length > 0 ? ck + " - " : string.Empty) + df.Caption);
            // No grand total lines or columns are built, unlike DevExpress, which shows row and
            // column grand totals by default.
            foreach (string rk in rowKeys)
            {
                var line = new List<object> { rk };
                foreach (string ck in colKeys)
                    foreach (PivotGridField df in dataFields)
                    {
                        var cell = source.Where(s => Key(rowFields, s.Item1, s.Item2) == rk && Key(colFields, s.Item1, s.Item2) == ck).ToList();
                        double[] values = cell.Select(s => FieldValue(df, s.Item1, s.Item2)).Where(v => v != null).Select(v => { try { return Convert.ToDouble(v); } catch { return 0d; } }).ToArray();
                        object total = df.SummaryType == PivotSummaryType.Count ? values.Length : values.Length == 0 ? (object)null :
                            df.SummaryType == PivotSummaryType.Min ? values.Min() : df.SummaryType == PivotSummaryType.Max ? values.Max() : df.SummaryType == PivotSummaryType.Average ? values.Average() : (object)values.Sum();
                        // RowField and ColumnField are always the first row and column fields
                        // here, not the innermost field the cell belongs to as in DevExpress.
                        var e = new PivotCellDisplayTextEventArgs(df, total, rowFields.FirstOrDefault(), colFields.FirstOrDefault());
                        (Events[customCellDisplayText] as PivotCellDisplayTextEventHandler)?.Invoke(this, e);
                        line.Add(e.DisplayText);
                        cellRows[Tuple.Create(rowKeys.IndexOf(rk), line.Count - 1)] = cell.Select(s => s.Item1).ToList();
                    }
                Rows.Add(line.ToArray());
            }
        }

        protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
        {
            base.OnCellDoubleClick(e);
            if (e.RowIndex < 0 || e.ColumnIndex < 1) return;
            cellRows.TryGetValue(Tuple.Create(e.RowIndex, e.ColumnIndex), out List<object> rows);
            (Events[cellDoubleClick] as PivotCellEventHandler)?.Invoke(this, new PivotCellEventArgs(rows ?? new List<object>(), this[e.ColumnIndex, e.RowIndex].Value, e.RowIndex, e.ColumnIndex - 1));
        }

        public void BeginInit() => initCount++;
        public void EndInit() { if (initCount > 0 && --initCount == 0) RefreshData(); }
        public void BeginUpdate() => BeginInit();
        public void EndUpdate() => EndInit();
    }
}
