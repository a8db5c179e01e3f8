/*
 * Banded grid hint options taken from the library with no changes.
 */
using DevExpress.XtraGrid.Views.BandedGrid;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded
{
    public class OpBandedGridOptionsHint : BandedGridOptionsHint
    {
        public OpBandedGridOptionsHint()
        {
        }
    }
}
