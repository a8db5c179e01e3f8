/*
 * Menu options for the advanced banded grid, inheriting every setting from the banded
 * OpBandedGridOptionsMenu.
 */
using Optima.Common.View.WinForms.Controls.GridViews.Options.Banded;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.AdvBanded
{
    public class OpAdvBandedGridOptionsMenu : OpBandedGridOptionsMenu
    {
        public OpAdvBandedGridOptionsMenu()
        {
        }
    }
}
