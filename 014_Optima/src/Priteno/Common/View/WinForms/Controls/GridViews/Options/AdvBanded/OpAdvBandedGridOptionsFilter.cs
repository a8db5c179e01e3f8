using DevExpress.XtraGrid.Views.BandedGrid;
using Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded;
using DevExpress.XtraGrid.Views.Grid;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.AdvBanded
{
    /// <summary>
    /// Inherits the banded filter default, so the filter editor starts disabled and the view is
    /// needed.
    /// </summary>
    public class OpAdvBandedGridOptionsFilter : OpBandedGridOptionsFilter
    {
        public OpAdvBandedGridOptionsFilter(GridView gridView) : base(gridView)
        {
        }
    }
}
