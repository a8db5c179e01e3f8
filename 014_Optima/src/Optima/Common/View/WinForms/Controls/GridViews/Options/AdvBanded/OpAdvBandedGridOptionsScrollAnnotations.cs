/*
 * Scroll annotation options for the advanced banded grid; the constructor hands the owning
 * GridView to the aliased Priteno base type, whose settings are all inherited unchanged.
 */
using DevExpress.XtraGrid.Views.Grid;
using Optima.Common.View.WinForms.Controls.GridViews.Options.Banded;

using OpBandedGridOptionsScrollAnnotations = Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsScrollAnnotations;
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.AdvBanded
{
    public class OpAdvBandedGridOptionsScrollAnnotations : OpBandedGridOptionsScrollAnnotations
    {
        public OpAdvBandedGridOptionsScrollAnnotations(GridView view) : base(view)
        {
        }
    }
}
