/*
 * Hint options for the advanced banded grid, inheriting every setting; the alias makes
 * OpBandedGridOptionsHint mean the Priteno type, not the imported one.
 */
using Optima.Common.View.WinForms.Controls.GridViews.Options.Banded;

using OpBandedGridOptionsHint = Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsHint;
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.AdvBanded
{
    public class OpAdvBandedGridOptionsHint : OpBandedGridOptionsHint
    {
        public OpAdvBandedGridOptionsHint()
        {
        }
    }
}
