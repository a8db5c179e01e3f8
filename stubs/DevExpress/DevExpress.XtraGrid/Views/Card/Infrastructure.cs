// Stands in for the card view's view info, handler and painter (plumbing the code subclasses; no drawing).
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Base.ViewInfo;

namespace DevExpress.XtraGrid.Views.Card.ViewInfo
{
    public class CardViewInfo : BaseViewInfo
    {
        public CardViewInfo(CardView view) : base(view) { }
        public new CardView View => (CardView)base.View;
        protected virtual GridRowCellState CalcRowStateCore(int rowHandle)
        {
            var state = GridRowCellState.Default;
            if (View.FocusedRowHandle == rowHandle) state |= GridRowCellState.Focused;
            if (View.IsRowSelected(rowHandle)) state |= GridRowCellState.Selected;
            return state;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Card.Handler
{
    public class CardHandler : BaseViewHandler
    {
        public CardHandler(CardView view) : base(view) { }
    }
}

namespace DevExpress.XtraGrid.Views.Card.Drawing
{
    public class CardPainter : BaseViewPainter
    {
        public CardPainter(CardView view) : base(view) { }
    }
}
