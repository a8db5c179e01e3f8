using DevExpress.Utils;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Klasa przechowuje informacje na temat panelu z przyciskami Flyout
    /// </summary>
    public class OpFlyoutButtonPanelControl : FlyoutButtonPanelControl
    {
        /// <summary>
        /// Konstruktor klasy
        /// </summary>
        public OpFlyoutButtonPanelControl(IFlyoutButtonPanelOwner owner)
            : base(owner)
        {

        }

        /// <summary>
        /// Właściciel panelu
        /// </summary>
        public new IFlyoutButtonPanelOwner Owner => (IFlyoutButtonPanelOwner)base.Owner;

        /// <summary>
        /// Kolekcja przycisków panelu
        /// </summary>
        public new OpFlyoutPanelButtonCollection Buttons => (OpFlyoutPanelButtonCollection)base.Buttons;
        /// <summary>
        /// Procedura tworzy kolekcję przycisków panelu
        /// </summary>
        protected override DevExpress.XtraEditors.ButtonPanel.BaseButtonCollection CreateButtons()
        {
            var buttons = new OpFlyoutPanelButtonCollection(this);
            // The close button exists from creation only when the owner asks for it.
            if (Owner.ShowCloseButton)
            {
                buttons.AddCloseButton();
            }
            return buttons;
        }
        /// <summary>
        /// Zaktualizuj przyciski na podstawie właściwości ShowCloseButton
        /// </summary>
        internal void UpdateCloseButton()
        {
            // Calling this repeatedly is harmless: the collection refuses a second close button,
            // and the remove call deletes every close button.
            if (this.Owner.ShowCloseButton)
            {
                Buttons.AddCloseButton();
            }
            else
            {
                Buttons.RemoveCloseButton();
            }
        }
    }
}
