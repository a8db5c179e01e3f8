/*
 * Layout options for the advanced banded grid, inheriting every setting; the alias makes
 * OpBandedGridOptionsLayout mean the Priteno type, not the imported one.
 */
using Optima.Common.View.WinForms.Controls.GridViews.Options.Banded;

using OpBandedGridOptionsLayout = Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsLayout;
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.AdvBanded
{
    public class OpAdvBandedGridOptionsLayout : OpBandedGridOptionsLayout
    {
        public OpAdvBandedGridOptionsLayout()
        {
        }
    }
}
