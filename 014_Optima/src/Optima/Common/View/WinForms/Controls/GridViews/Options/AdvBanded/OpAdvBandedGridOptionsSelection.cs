/*
 * Selection options for the advanced banded grid, inheriting AdvBandedGridOptionsSelection's
 * settings unchanged.
 */
using DevExpress.XtraGrid.Views.BandedGrid;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.AdvBanded
{
    public class OpAdvBandedGridOptionsSelection : AdvBandedGridOptionsSelection
    {
        public OpAdvBandedGridOptionsSelection()
        {
        }
    }
}
