/*
 * Advanced-banded edit-form options inherit the Priteno banded edit-form type and add no settings
 * of their own.
 */
using DevExpress.XtraGrid.Views.BandedGrid;
using Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.AdvBanded
{
    public class OpAdvBandedGridOptionsEditForm : OpBandedGridOptionsEditForm
    {
        public OpAdvBandedGridOptionsEditForm()
        {
        }
    }
}
