/*
 * Button view info for OpImageAndTextButton that swaps in a painter laying out the glyph and
 * caption by the button's ImageLocation.
 */
using DevExpress.XtraEditors.Drawing;
using Optima.Common.View.WinForms.Controls.Infrastructure;

using OpImageAndTextButton = Priteno.Common.View.WinForms.Controls.OpImageAndTextButton;
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpImageAndTextButtonViewInfo : OpButtonViewInfo
    {
        public OpImageAndTextButtonViewInfo(OpImageAndTextButton owner)
            : base(owner)
        {
        }

        protected override EditorButtonPainter GetButtonPainter()
        {
            // The cast holds because the constructor accepts only OpImageAndTextButton;
            // LookAndFeel serves as the skin provider.
            return new OpImageAndTextButtonInfoPainter((OpImageAndTextButton)this.OwnerControl, this.LookAndFeel);
        }
    }
}
