/*
 * Card layout options built on the library's grid layout options, unchanged.
 */
using DevExpress.Utils;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.Card
{
    public class OpCardOptionsLayout : OptionsLayoutGrid
    {
        public OpCardOptionsLayout() : base()
        {
        }
    }
}
