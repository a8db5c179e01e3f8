/*
 * Advanced-banded customization options reuse the Optima banded customization type; the alias
 * names it explicitly and takes precedence over any same-named type imported by namespace.
 */
using DevExpress.XtraGrid.Views.BandedGrid;
using Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded;

using OpBandedGridOptionsCustomization = Optima.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsCustomization;
namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.AdvBanded
{
    public class OpAdvBandedGridOptionsCustomization : OpBandedGridOptionsCustomization
    {
        public OpAdvBandedGridOptionsCustomization()
        {
        }
    }
}
