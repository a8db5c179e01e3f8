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
    }

    public class BandedGridViewPrintInfo : GridViewPrintInfo
    {
        public BandedGridViewPrintInfo(PrintInfoArgs args) : base(args) { }
    }
}
