using DevExpress.Utils;
using DevExpress.XtraEditors.ButtonPanel;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Klasa przechowuje informacje na temat przycisków panelu Flyout
    /// </summary>
    public class OpFlyoutPanelButtonCollection : DevExpress.XtraEditors.ButtonPanel.BaseButtonCollection
    {
        /// <summary>
        /// Konstruktor klasy
        /// </summary>
        public OpFlyoutPanelButtonCollection(DevExpress.XtraEditors.ButtonPanel.IButtonsPanel panel)
            : base(panel)
        {

        }

        /// <summary>
        /// Procedura dodaje przycisk do panelu. Pilnuje żeby przycisk CloseButton wystepował tylko raz .
        /// </summary>
        public override bool Add(DevExpress.XtraEditors.ButtonPanel.IBaseButton button)
        {
            // A second close button is refused and Add returns false; other buttons go to the base
            // without any check.
            if (IsCloseButton(button) && this.Any(IsCloseButton))
            {
                return false;
            }
            return (base.Add(button));
        }

        /// <summary>
        /// Procedura dodaje przyciski do panelu. Pilnuje żeby przycisk CloseButton wystepował tylko raz.
        /// </summary>
        public override void AddRange(DevExpress.XtraEditors.ButtonPanel.IBaseButton[] buttons)
        {
            List<IBaseButton> toAdd = new List<DevExpress.XtraEditors.ButtonPanel.IBaseButton>(buttons.Length);
            foreach (var button in buttons)
            {
                // Close buttons are checked against both the existing buttons and the ones already
                // queued. For example, [Close, A, Close] added to a panel with no close button
                // adds [Close, A].
                if (IsCloseButton(button) && this.Any(IsCloseButton))
                {
                    continue;
                }
                if (IsCloseButton(button) && toAdd.Any(IsCloseButton))
                {
                    continue;
                }
                toAdd.Add(button);
            }
            base.AddRange(toAdd.ToArray());
        }
        
        /// <summary>
        /// Dodaj przycisk Close
        /// </summary>
        internal void AddCloseButton()
        {
            // The CloseButtonTag argument is what marks this as the close button. Adding it
            // through Add keeps the single-close-button rule.
            this.Add(new PeekFormButton(Priteno.Common.View.WinForms.ViewResources.OpFlyoutPanelResources.CloseButtonCaption, Properties.Resources.Anuluj16, -1, ImageLocation.Default, 
                DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, Priteno.Common.View.WinForms.ViewResources.OpFlyoutPanelResources.CloseButtonCaption, false, -1, true, null, true, false,
                true, null, OpFlyoutPanelButtons.CloseButtonTag, -1, false));
        }

        /// <summary>
        /// Usuń przycisk Close
        /// </summary>
        public void RemoveCloseButton()
        {
            // ToArray takes a snapshot, so the collection is not changed while it is being
            // enumerated.
            this.RemoveRange(this.Where(IsCloseButton).ToArray());
        }

        private static bool IsCloseButton(IBaseButton button)
        {
            return OpFlyoutPanelButtons.IsCloseButton(button);
        }
    }
}
