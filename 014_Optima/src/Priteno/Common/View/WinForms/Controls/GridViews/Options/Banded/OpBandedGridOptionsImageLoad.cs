/*
 * Image-load options for banded grids, unchanged from the library's grid view type.
 */
using DevExpress.XtraGrid.Views.Grid;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded
{
    public class OpBandedGridOptionsImageLoad : GridViewOptionsImageLoad
    {
        public OpBandedGridOptionsImageLoad()
        {
        }
    }
}
