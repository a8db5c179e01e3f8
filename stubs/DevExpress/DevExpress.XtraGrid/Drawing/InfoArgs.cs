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

namespace DevExpress.XtraGrid.Drawing
{
    /// <summary>Drawing helpers of the grid's painters.</summary>
    public static class GridDrawing
    {
        /// <summary>True when the point lies inside the rectangle.</summary>
        public static bool PtInRect(System.Drawing.Rectangle bounds, System.Drawing.Point pt) => bounds.Contains(pt);
    }
}
