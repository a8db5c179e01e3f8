/*
 * Card find options that keep the library's column view find settings.
 */
using DevExpress.XtraGrid.Views.Base;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.Card
{
    public class OpCardOptionsFind : ColumnViewOptionsFind
    {
        public OpCardOptionsFind()
        {
        }
    }
}
