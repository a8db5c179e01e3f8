/*
 * Advanced-banded find options inherit the Priteno banded find type, so the find panel starts
 * disabled.
 */
using DevExpress.XtraGrid.Views.BandedGrid;
using Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.AdvBanded
{
    public class OpAdvBandedGridOptionsFind : OpBandedGridOptionsFind
    {
        public OpAdvBandedGridOptionsFind()
        {
        }
    }
}
