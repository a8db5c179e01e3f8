/*
 * Banded layout options reuse the Optima layout base chosen through the alias and add no settings.
 */
using DevExpress.Utils;

using OpGridOptionsLayoutBase = Optima.Common.View.WinForms.Controls.GridViews.Options.OpGridOptionsLayoutBase;
namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded
{
    public class OpBandedGridOptionsLayout : OpGridOptionsLayoutBase
    {
        public OpBandedGridOptionsLayout()
        {
        }
    }
}
