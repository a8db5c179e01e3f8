/*
 * Navigation options for the advanced banded grid, inheriting AdvBandedGridOptionsNavigation's
 * settings unchanged.
 */
using DevExpress.XtraGrid.Views.BandedGrid;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.AdvBanded
{
    public class OpAdvBandedGridOptionsNavigation : AdvBandedGridOptionsNavigation
    {
        public OpAdvBandedGridOptionsNavigation()
        {
        }
    }
}
