/*
 * Paints a flyout panel exactly as the base painter does, except that the design-time hint is
 * suppressed.
 */
using DevExpress.Skins;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using System.Drawing.Drawing2D;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.Infrastructure {
    public class OpFlyoutPanelPainter : DevExpress.Utils.FlyoutPanelPainter {
        /// <summary>
        /// The empty body replaces the base drawing, so no hint appears in the designer; every
        /// other part of painting stays inherited.
        /// </summary>
        protected override void DrawDesignTimeHint(DevExpress.Utils.FlyoutPanelObjectInfoArgs args) {
        }
        public OpFlyoutPanelPainter() {
        }
    }
}
