/*
 * Derives the advanced-banded behavior options from the Optima banded behavior type named by the
 * alias, passing the banded view straight to its constructor.
 */
using DevExpress.XtraGrid.Views.BandedGrid;
using Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded;

using OpBandedGridOptionsBehavior = Optima.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsBehavior;
namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.AdvBanded
{
    public class OpAdvBandedGridOptionsBehavior : OpBandedGridOptionsBehavior
    {
        public OpAdvBandedGridOptionsBehavior(BandedGridView view) : base(view)
        {
        }
    }
}
