/*
 * View info for OpDropDownButton that turns the button's read-only settings into drawn and enabled
 * states. Outside design mode, ReadOnly makes the whole control disabled and its buttons not
 * enabled. When the control is not read-only, ReadOnlyButton and ReadOnlyArrow disable only the
 * main part or the arrow, after the base has computed the states. The view info also clears the
 * default fore colour under Flat and UltraFlat and rescales the arrow width to the application's
 * font scale.
 */
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Utils.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.LookAndFeel;
using System.Drawing;
using Optima.Common.Helpers;

using OpDropDownButton = Priteno.Common.View.WinForms.Controls.OpDropDownButton;
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpDropDownButtonViewInfo : DevExpress.XtraEditors.ViewInfo.DropDownButtonViewInfo
    {
        private readonly OpDropDownButton dropDownButton;

        public OpDropDownButtonViewInfo(OpDropDownButton owner) : base((DevExpress.XtraEditors.DropDownButton) owner)
        {
            this.dropDownButton = owner;
        }

        protected override DevExpress.Utils.Drawing.ObjectState CalcButtonState(DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs buttonInfo, DevExpress.Utils.Drawing.ObjectState state)
        {
            if (this.dropDownButton.ReadOnly && !DesignModeCheck.DesignMode)
            {
                return DevExpress.Utils.Drawing.ObjectState.Disabled;
            }
            else
            {
                return base.CalcButtonState(buttonInfo, state);
            }
        }

        protected override bool IsButtonEnabled(EditorButton button)
        {
            // A button counts as enabled only if the base agrees and the control is not read-only,
            // except in the designer.
            return base.IsButtonEnabled(button) && (!this.dropDownButton.ReadOnly || DesignModeCheck.DesignMode);
        }

        protected override bool UpdateObjectState(bool checkDesignMode)
        {
            bool flag = base.UpdateObjectState(checkDesignMode);
            // Skipped when ReadOnly is set, because CalcButtonState already makes the whole
            // control disabled. There is nothing to adjust without ButtonInfo.
            if (!this.dropDownButton.ReadOnly && (base.ButtonInfo != null) && !DesignModeCheck.DesignMode)
            {
                if (this.dropDownButton.ReadOnlyButton)
                {
                    // Adds Disabled and removes Pressed and Hot, so this part neither highlights
                    // nor looks pressed. Other flags are kept.
                    base.ButtonInfo.BaseButtonInfo.State = (base.ButtonInfo.BaseButtonInfo.State | DevExpress.Utils.Drawing.ObjectState.Disabled) & ~DevExpress.Utils.Drawing.ObjectState.Pressed & ~DevExpress.Utils.Drawing.ObjectState.Hot;
                }
                if (this.dropDownButton.ReadOnlyArrow)
                {
                    base.ButtonInfo.ArrowButtonInfo.State = (base.ButtonInfo.ArrowButtonInfo.State | DevExpress.Utils.Drawing.ObjectState.Disabled) & ~DevExpress.Utils.Drawing.ObjectState.Pressed & ~DevExpress.Utils.Drawing.ObjectState.Hot;
                }
            }
            return flag;
        }

        protected override DevExpress.Utils.AppearanceDefault CreateDefaultAppearance()
        {
            DevExpress.Utils.AppearanceDefault appearanceDefault = base.CreateDefaultAppearance();
            if (this.LookAndFeel != null && this.LookAndFeel.ActiveStyle.In( DevExpress.LookAndFeel.ActiveLookAndFeelStyle.Flat, DevExpress.LookAndFeel.ActiveLookAndFeelStyle.UltraFlat))
            {
                appearanceDefault.ForeColor = Color.Empty;
            }
            return appearanceDefault;
        }

        public override int ArrowButtonWidth
        {
            // Scales the base width by the ratio of the font factor to the DevExpress factor. For
            // example, a base width of 18 with factors 1.5 and 1.0 gives 27. Equal factors leave
            // the width unchanged.
            get => DevExpress.Utils.ScaleUtils.ScaleHorizontal(base.ArrowButtonWidth, FontFactory.CurrentScaleFactor.Width / ScaleUtils.ScaleFactor.Width);
        }
    }
}
