/*
 * Wraps the library's advanced banded clipboard options without changing any setting.
 */
using DevExpress.XtraGrid.Views.BandedGrid;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.AdvBanded
{
    public class OpAdvBandedGridOptionsClipboard : AdvBandedGridOptionsClipboard
    {
        public OpAdvBandedGridOptionsClipboard()
        {
        }
    }
}
