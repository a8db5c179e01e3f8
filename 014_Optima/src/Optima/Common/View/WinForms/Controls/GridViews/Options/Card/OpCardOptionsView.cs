/*
 * Adds a DisableSelectedCardHighlight flag to the card view options; it is false by default and is
 * only stored here.
 */
using DevExpress.XtraGrid.Views.Card;
using System.ComponentModel;
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.Card {
    public class OpCardOptionsView : CardOptionsView {
        public OpCardOptionsView() {
        }
        [DefaultValue(false), Description("Wyłącza podświetlanie zaznaczonej karty")]
        public bool DisableSelectedCardHighlight { get; set; }
    }
}
