/*
 * Computes card view layout, changing only how a row's state is chosen. When the view is an
 * OpCardView with DisableSelectedCardHighlight on, each card reports Selected, plus GridFocused
 * when the view has focus; otherwise the base calculation is used.
 */
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Card.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;

namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
    public class OpCardViewInfo : CardViewInfo
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        /// <param name="view">Представление CardView</param>
        public OpCardViewInfo(CardView view) : base(view)
        {
        }

        /// <summary>
        /// Формирует состояние ячейки по номеру строки
        /// </summary>
        /// <param name="rowHandle">Номер строки</param>
        /// <returns>Состояние ячейки</returns>
        protected override GridRowCellState CalcRowStateCore(int rowHandle)
        {
            // A plain CardView fails this pattern match and always gets the base state.
            if (View is OpCardView view && view.OptionsView.DisableSelectedCardHighlight)
            {
                // rowHandle is ignored on this path, so with the view focused rows 0 and 5 both
                // get Selected | GridFocused.
                GridRowCellState state = GridRowCellState.Selected;
                if (View.IsFocusedView)
                {
                    state |= GridRowCellState.GridFocused;
                }

                return state;
            }
                
            return base.CalcRowStateCore(rowHandle);
        }
    }
}
