/*
 * View options for the advanced banded grid, inheriting AdvBandedGridOptionsView's settings
 * unchanged.
 */
using DevExpress.XtraGrid.Views.BandedGrid;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.AdvBanded
{
    public class OpAdvBandedGridOptionsView : AdvBandedGridOptionsView
    {
        public OpAdvBandedGridOptionsView()
        {
        }
    }
}
