/*
 * Draws the advanced banded grid view using all of AdvBandedGridPainter's behavior, accepting only
 * an OpAdvBandedGridView.
 */
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.Drawing;

namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
    public class OpAdvBandedGridPainter : AdvBandedGridPainter
    {
        public OpAdvBandedGridPainter(OpAdvBandedGridView gridView) : base(gridView)
        {
        }
    }
}
