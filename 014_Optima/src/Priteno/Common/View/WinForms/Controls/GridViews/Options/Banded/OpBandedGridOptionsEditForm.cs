/*
 * Edit-form options for banded grids that keep every library setting as it is.
 */
using DevExpress.XtraGrid.Views.Grid;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded
{
    public class OpBandedGridOptionsEditForm : GridOptionsEditForm
    {
        public OpBandedGridOptionsEditForm()
        {
        }
    }
}
