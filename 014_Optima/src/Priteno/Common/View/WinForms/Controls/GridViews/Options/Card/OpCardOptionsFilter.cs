/*
 * Card filter options using the library's column view filter type unchanged.
 */
using DevExpress.XtraGrid.Views.Base;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.Card
{
    public class OpCardOptionsFilter : ColumnViewOptionsFilter
    {
        public OpCardOptionsFilter()
        {
        }
    }
}
