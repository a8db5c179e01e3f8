/*
 * Card behavior options; the parameterless constructor chains to the view overload with null,
 * leaving the view unset.
 */
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.Card
{
    public class OpCardOptionsBehavior : CardOptionsBehavior
    {
        public OpCardOptionsBehavior() : this(null)
        {
        }

        public OpCardOptionsBehavior(ColumnView view) : base(view)
        {
        }
    } 
}
