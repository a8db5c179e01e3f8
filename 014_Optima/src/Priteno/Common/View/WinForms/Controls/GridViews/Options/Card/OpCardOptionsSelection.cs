/*
 * Card selection options inheriting the library's column view selection settings unchanged.
 */
using DevExpress.XtraGrid.Views.Base;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.Card
{
    public class OpCardOptionsSelection : ColumnViewOptionsSelection
    {
        public OpCardOptionsSelection()
        {
        }
    }
}
