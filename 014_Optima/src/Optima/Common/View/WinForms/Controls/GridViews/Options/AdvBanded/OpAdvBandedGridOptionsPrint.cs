/*
 * Print options for the advanced banded grid, inheriting every setting; the alias makes
 * OpBandedGridOptionsPrint mean the Priteno type, not the imported one.
 */
using Optima.Common.View.WinForms.Controls.GridViews.Options.Banded;

using OpBandedGridOptionsPrint = Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsPrint;
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.AdvBanded
{
    public class OpAdvBandedGridOptionsPrint : OpBandedGridOptionsPrint
    {
        public OpAdvBandedGridOptionsPrint()
        {
        }
    }
}
