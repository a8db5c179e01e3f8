/*
 * Handles input for the advanced banded grid view with AdvBandedGridHandler's behavior unchanged,
 * accepting only an OpAdvBandedGridView.
 */
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.Handler;

namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
    public class OpAdvBandedGridViewHandler : AdvBandedGridHandler
    {
        public OpAdvBandedGridViewHandler(OpAdvBandedGridView gridView) : base(gridView)
        {
        }
    }
}
