using DevExpress.Utils;
using System;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Klasa umożliwia skonfigurowanie przycisków w panelu flyout
    /// </summary>
    public static class OpFlyoutPanelButtons
    {
        /// <summary>
        /// Tag określający przycisk do zamknięcia panelu
        /// </summary>
        public const string CloseButtonTag = "OpFlyoutPanelCloseButton";

        /// <summary>
        /// Funkcja identyfikuje czy przycisk jest przyciskiem do zamknięcia panelu
        /// </summary>
        public static bool IsCloseButton(DevExpress.XtraEditors.ButtonPanel.IBaseButton button)
        {
            // Identification uses the Tag alone, compared by string value. A null button, or one
            // without IButtonProperties, never counts as a close button. Any button tagged with
            // this string counts, whatever its caption.
            var properties = button as DevExpress.XtraEditors.ButtonPanel.IButtonProperties;
            return properties != null && object.Equals(properties.Tag, CloseButtonTag);
        }
    }
}
