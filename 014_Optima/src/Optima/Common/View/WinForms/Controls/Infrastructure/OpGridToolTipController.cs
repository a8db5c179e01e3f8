using DevExpress.Utils;
using System.ComponentModel;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Domyślny kontroler podpowiedzi grid
    /// </summary>
    public class OpGridToolTipController : DevExpress.Utils.ToolTipController
    {
        /// <summary>
        /// Konstruktor klasy
        /// </summary>
        public OpGridToolTipController() 
        {
            SetupController(this);
        }

        /// <summary>
        /// Konstruktor klasy
        /// </summary>
        public OpGridToolTipController(IContainer container) : base(container)
        {
            SetupController(this);
        }

        /// <summary>
        /// Static so other tooltip controllers can get the same setup. A null controller is
        /// ignored.
        /// </summary>
        public static void SetupController(ToolTipController controller)
        {
            if (controller == null) return;
            // With no hotkey prefix, an '&' in tooltip text is shown as written instead of
            // underlining the next character.
            controller.Appearance.TextOptions.HotkeyPrefix = HKeyPrefix.None;
        }

        /// <summary>
        /// Zwalnia zasoby zarezerwowane przez kontroler
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            ActiveControl = null;
            base.Dispose(disposing);
        }
    }
}
