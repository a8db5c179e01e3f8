/*
 * Card print options identical to the library's card print type.
 */
using DevExpress.XtraGrid.Views.Card;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.Card
{
    public class OpCardOptionsPrint : CardOptionsPrint
    {
        public OpCardOptionsPrint()
        {
        }
    }
}
