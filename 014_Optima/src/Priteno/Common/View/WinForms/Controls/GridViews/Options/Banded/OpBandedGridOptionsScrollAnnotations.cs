/*
 * Scroll-annotation options that pass the owning grid view straight to the library constructor.
 */
using DevExpress.XtraGrid.Views.Grid;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded
{
    public class OpBandedGridOptionsScrollAnnotations : GridOptionsScrollAnnotations
    {
        public OpBandedGridOptionsScrollAnnotations(GridView view) : base(view)
        {
        }
    }
}
