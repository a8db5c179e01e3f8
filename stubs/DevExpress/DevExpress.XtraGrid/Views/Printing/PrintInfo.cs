// Stands in for DevExpress.XtraGrid.Views.Printing: the print info of views (no printing engine; the objects keep what they are given).
using System.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Printing
{
    public class PrintInfoArgs
    {
        public PrintInfoArgs(BaseView view) { View = view; }
        public BaseView View { get; }
    }

    public class BaseViewPrintInfo
    {
        public BaseViewPrintInfo(PrintInfoArgs args) { Args = args; }
        public PrintInfoArgs Args { get; }
        public BaseView View => Args?.View;
        /// <summary>The printing system and brick graphics the view prints to (set by whoever prints).</summary>
        public DevExpress.XtraPrinting.PrintingSystemBase PS { get; set; }
        public DevExpress.XtraPrinting.PrintingSystemBase PrintingSystemBase => PS;
        public DevExpress.XtraPrinting.BrickGraphics Graph { get; set; }
    }

    public class GridViewPrintInfo : BaseViewPrintInfo
    {
        public GridViewPrintInfo(PrintInfoArgs args) : base(args) { }
        public new GridView View => (GridView)base.View;
        protected virtual void PrintRowCell(int rowHandle, GridCellInfo cell, Rectangle r) { }
        /// <summary>Whether equal neighbouring cells are printed merged (the view merges cells).</summary>
        protected bool AllowProcessMergedInfo => View != null && View.OptionsView.AllowCellMerge;
        /// <summary>The colour of the printed grid lines.</summary>
        protected Color LineColor => View?.Appearance.HorzLine.GetBackColor() ?? Color.Black;
        /// <summary>The layout of the view being printed.</summary>
        protected GridViewInfo ViewViewInfo => View?.ViewInfo;
        /// <summary>A merged cell's brick: the cells already printed above with the same value share its top border.</summary>
        protected void UpdateMergedStatus(GridCellInfo cell, DevExpress.XtraPrinting.VisualBrick brick)
        {
            if (cell?.Column == null || brick == null || !AllowProcessMergedInfo || cell.RowHandle <= 0) return;
            if (Equals(View.GetRowCellValue(cell.RowHandle - 1, cell.Column), View.GetRowCellValue(cell.RowHandle, cell.Column)))
                brick.Sides &= ~DevExpress.XtraPrinting.BorderSide.Top;
        }
    }

    public class BandedGridViewPrintInfo : GridViewPrintInfo
    {
        public BandedGridViewPrintInfo(PrintInfoArgs args) : base(args) { }
    }
}
