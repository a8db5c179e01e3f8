/*
 * Handles user input for card views with CardHandler's behavior unchanged, for any CardView.
 */
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Card.Handler;

namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
    public class OpCardViewHandler : CardHandler
    {
        public OpCardViewHandler(CardView cv) : base(cv)
        {
        }
    }
}
