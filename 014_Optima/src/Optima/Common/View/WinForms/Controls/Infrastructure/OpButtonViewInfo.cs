/*
 * View info for OpButton that changes how the drawn state and the default colours are worked out.
 * Outside design mode a read-only button is always drawn disabled. When StateFlag is set, the hot
 * state is removed from the state the base class computes. Under the Flat and UltraFlat styles the
 * default fore colour is cleared, and UltraFlat also uses the system control colour as background.
 */
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;
using System.Drawing;
using DevExpress.Utils;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls.Infrastructure;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpButtonViewInfo : DevExpress.XtraEditors.ViewInfo.SimpleButtonViewInfo
    {
        private OpButton button;

        public OpButtonViewInfo(OpButton owner) : base((DevExpress.XtraEditors.SimpleButton) owner)
        {
            this.button = null;
            this.button = owner;
        }

        protected override DevExpress.Utils.Drawing.ObjectState CalcButtonState(DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs buttonInfo, DevExpress.Utils.Drawing.ObjectState state)
        {
            // The design-mode check keeps read-only buttons drawn normally in the designer.
            if (this.button.ReadOnly && !DesignModeCheck.DesignMode)
            {
                return DevExpress.Utils.Drawing.ObjectState.Disabled;
            }
            else
            {
                DevExpress.Utils.Drawing.ObjectState state2 = base.CalcButtonState(buttonInfo, state);
                if (this.button.StateFlag)
                {
                    // Clears only the Hot flag and keeps every other flag the base set, so the
                    // button shows no hover highlight.
                    state2 &= ~ObjectState.Hot;
                }
                return state2;
            }
        }

        protected override DevExpress.Utils.AppearanceDefault CreateDefaultAppearance()
        {
            DevExpress.Utils.AppearanceDefault appearanceDefault = base.CreateDefaultAppearance();
            if (this.LookAndFeel != null && this.LookAndFeel.ActiveStyle.In(DevExpress.LookAndFeel.ActiveLookAndFeelStyle.Flat, DevExpress.LookAndFeel.ActiveLookAndFeelStyle.UltraFlat))
            {
                appearanceDefault.ForeColor = Color.Empty;
                if (this.LookAndFeel.ActiveStyle == DevExpress.LookAndFeel.ActiveLookAndFeelStyle.UltraFlat)
                {
                    appearanceDefault.BackColor = GetSystemColor(SystemColors.Control);
                }
            }
            return appearanceDefault;
        }
    }
}
