/*
 * View info for OpCheckButton that picks the image shown for each check state and draws read-only
 * buttons disabled. UpdateButton prefers the dedicated checked or unchecked picture. If the
 * picture for the current state is missing, it falls back to the control's image, or to a darkened
 * copy when the button is checked and UseDarkCheckedImage is set. The darkened copy is built
 * lazily, cached, cleared by OnImageChanged and disposed with this view info. The owner therefore
 * has to call OnImageChanged when its image changes, or the copy of the old image keeps being
 * shown.
 */
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;
using System.Drawing;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.View.WinForms.Common;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpCheckButtonViewInfo : DevExpress.XtraEditors.ViewInfo.CheckButtonViewInfo
    {
        private OpCheckButton checkButton;
        /// <summary>
        /// Lazily built darkened copy of the owner's image. It is null until first needed and
        /// whenever the owner has no image.
        /// </summary>
        private System.Drawing.Image darkCheckedImage;

        public OpCheckButtonViewInfo(OpCheckButton owner) : base((DevExpress.XtraEditors.CheckButton) owner)
        {
            this.darkCheckedImage = null;
            this.checkButton = owner;
        }

        protected override void UpdateButton(DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs buttonInfo)
        {
            base.UpdateButton(buttonInfo);
            if (this.checkButton.Checked && (this.checkButton.PictureCheckedBase != null))
            {
                buttonInfo.Button.Image = this.checkButton.PictureCheckedBase;
            }
            else if (!this.checkButton.Checked && (this.checkButton.PictureUncheckedBase != null))
            {
                buttonInfo.Button.Image = this.checkButton.PictureUncheckedBase;
            }
            else
            {
                // The cache is ensured even when the button is unchecked, so it is ready the
                // moment the button becomes checked.
                this.EnsureDarkCheckedImage(base.OwnerControl.Image);
                // Example: checked with UseDarkCheckedImage shows the darkened copy. Checked
                // without that setting, or unchecked, shows the owner's own image.
                buttonInfo.Button.Image = (this.checkButton.Checked && this.checkButton.UseDarkCheckedImage) ? this.darkCheckedImage : base.OwnerControl.Image;
            }
        }

        private void EnsureDarkCheckedImage(System.Drawing.Image image)
        {
            if (image != null)
            {
                if (this.darkCheckedImage == null)
                {
                    // Built only once. A different image passed later is ignored until the cache
                    // is reset to null.
                    this.darkCheckedImage = ImageExtensions.CreateColorTransitionImage(image, -0.3f);
                }
            }
            else
            {
                // With no image the cache becomes null, so the next non-null image builds a fresh
                // copy.
                this.darkCheckedImage = image;
            }
        }

        public void OnImageChanged()
        {
            // The cache has to be reset before UpdateButton. Otherwise EnsureDarkCheckedImage
            // would keep the copy made from the previous image.
            this.darkCheckedImage = null;
            this.UpdateButton(base.ButtonInfo);
        }

        protected override DevExpress.Utils.Drawing.ObjectState CalcButtonState(DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs buttonInfo, DevExpress.Utils.Drawing.ObjectState state)
        {
            // Same read-only rule as the plain button, but with no StateFlag hover handling.
            if (this.checkButton.ReadOnly && !DesignModeCheck.DesignMode)
            {
                return DevExpress.Utils.Drawing.ObjectState.Disabled;
            }
            else
            {
                return base.CalcButtonState(buttonInfo, state);
            }
        }

        protected override DevExpress.Utils.AppearanceDefault CreateDefaultAppearance()
        {
            DevExpress.Utils.AppearanceDefault appearanceDefault = base.CreateDefaultAppearance();
            if (this.LookAndFeel != null && this.LookAndFeel.ActiveStyle.In( DevExpress.LookAndFeel.ActiveLookAndFeelStyle.Flat, DevExpress.LookAndFeel.ActiveLookAndFeelStyle.UltraFlat))
            {
                appearanceDefault.ForeColor = Color.Empty;
                if (this.LookAndFeel.ActiveStyle == DevExpress.LookAndFeel.ActiveLookAndFeelStyle.UltraFlat)
                {
                    appearanceDefault.BackColor = GetSystemColor(SystemColors.Control);
                }
            }
            return appearanceDefault;
        }

        public override void Dispose()
        {
            base.Dispose();
            // The darkened copy is created by this view info, so it is released here along with
            // the base resources.
            this.darkCheckedImage.DisposeIfNotNull();
        }
    }
}
