/*
 * Advanced-banded filter options inherit the Priteno banded filter type, so the filter editor
 * starts disabled.
 */
using DevExpress.XtraGrid.Views.BandedGrid;
using Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded;
using DevExpress.XtraGrid.Views.Grid;

using Optima.Common.View.WinForms.Controls.GridViews.Options.AdvBanded;
using Optima.Common.View.WinForms.Controls.GridViews.Options;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.AdvBanded
{
    public class OpAdvBandedGridOptionsFilter : OpBandedGridOptionsFilter
    {
        /// <summary>
        /// The view is typed as GridView, so any grid view, banded or not, can be passed through to
        /// the base constructor.
        /// </summary>
        public OpAdvBandedGridOptionsFilter(GridView gridView) : base(gridView)
        {
        }
    }
}
