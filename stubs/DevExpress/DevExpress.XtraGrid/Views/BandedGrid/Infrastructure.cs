// Stands in for the banded views' view info, handlers and painters (layout/input plumbing the code subclasses; no drawing).
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.BandedGrid.ViewInfo
{
    /// <summary>
    /// These classes add nothing to the grid view's base classes, whereas DevExpress's banded view
    /// info, handler and painter lay out, hit-test and draw bands.
    /// </summary>
    public class BandedGridViewInfo : GridViewInfo
    {
        public BandedGridViewInfo(BandedGridView view) : base(view) { }
        public new BandedGridView View => (BandedGridView)base.View;
    }

    public class AdvBandedGridViewInfo : BandedGridViewInfo
    {
        public AdvBandedGridViewInfo(AdvBandedGridView view) : base(view) { }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid.Handler
{
    public class BandedGridHandler : GridHandler
    {
        public BandedGridHandler(BandedGridView view) : base(view) { }
    }

    public class AdvBandedGridHandler : BandedGridHandler
    {
        public AdvBandedGridHandler(AdvBandedGridView view) : base(view) { }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid.Drawing
{
    public class BandedGridPainter : GridPainter
    {
        public BandedGridPainter(BandedGridView view) : base(view) { }
    }

    public class AdvBandedGridPainter : BandedGridPainter
    {
        public AdvBandedGridPainter(AdvBandedGridView view) : base(view) { }
    }
}
