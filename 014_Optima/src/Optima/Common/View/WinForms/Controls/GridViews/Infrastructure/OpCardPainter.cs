/*
 * Draws card views with CardPainter's behavior unchanged, for any CardView.
 */
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Card.Drawing;

namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
    public class OpCardPainter : CardPainter
    {
        public OpCardPainter(CardView view) : base(view)
        {
        }
    }
}
