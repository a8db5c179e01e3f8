/*
 * Advanced-banded detail options inherit the Priteno banded detail type, so master view mode
 * starts disabled here too.
 */
using DevExpress.XtraGrid.Views.BandedGrid;
using Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.AdvBanded
{
    public class OpAdvBandedGridOptionsDetail : OpBandedGridOptionsDetail
    {
        public OpAdvBandedGridOptionsDetail()
        {
        }
    }
}
