// Stands in for DevExpress.XtraGrid.Drawing info args: the bounds/caption of a header or footer cell that painters are given.
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Drawing
{
    public class GridColumnInfoArgs : HeaderObjectInfoArgs
    {
        public GridColumnInfoArgs(GridColumn column) { Column = column; }
        public GridColumn Column { get; }
    }

    public class GridFooterCellInfoArgs : StyleObjectInfoArgs
    {
        public GridColumnSummaryItem SummaryItem { get; set; }
        public GridColumn Column { get; set; }
        public object Value { get; set; }
        public string DisplayText { get; set; }
    }
}
