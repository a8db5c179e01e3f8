/*
 * View info for OpFlyoutPanel that adds the button panel's space to the content padding on the
 * side where the panel sits.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpFlyoutPanelViewInfo : FlyoutPanelViewInfo
    {
        public OpFlyoutPanelViewInfo(OpFlyoutPanel owner)
            : base(owner)
        {
        }
        public new OpFlyoutPanel Owner
        {
            get
            {
                return (OpFlyoutPanel)base.Owner;
            }
        }
        public override Padding GetBestContentPaddings()
        {
            Padding contentPadding = this.Owner.ContentPadding;
            // Top panel: the extra top padding is ContentBounds.Top, the space above the content.
            int num = this.Owner.GetButtonPanelLocation() != FlyoutPanelButtonPanelLocation.Top ? 0 : this.ContentBounds.Top;
            // Example: with a bottom panel, Bounds.Bottom 200 and ContentBounds.Bottom 180 add 20;
            // Math.Max turns a negative gap into 0.
            int num1 = this.Owner.GetButtonPanelLocation() != FlyoutPanelButtonPanelLocation.Bottom ? 0 : Math.Max(0, this.Bounds.Bottom - this.ContentBounds.Bottom);
            return new Padding(contentPadding.Left, contentPadding.Top + num, contentPadding.Right, contentPadding.Bottom + num1);
        }
    }
}
