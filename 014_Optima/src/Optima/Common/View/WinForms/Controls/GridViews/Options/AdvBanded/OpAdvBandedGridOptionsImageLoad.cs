/*
 * Image loading options for the advanced banded grid, inheriting every setting; the alias makes
 * OpBandedGridOptionsImageLoad mean the Priteno type, not the imported one.
 */
using Optima.Common.View.WinForms.Controls.GridViews.Options.Banded;

using OpBandedGridOptionsImageLoad = Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsImageLoad;
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.AdvBanded
{
    public class OpAdvBandedGridOptionsImageLoad : OpBandedGridOptionsImageLoad
    {
        public OpAdvBandedGridOptionsImageLoad()
        {
        }
    }
}
