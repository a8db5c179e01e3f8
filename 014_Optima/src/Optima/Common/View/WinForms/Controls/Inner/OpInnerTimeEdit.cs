/*
 * A nested time editor that rescales its own bounds only when HasFormOrConfigUserControlParent
 * returns true and otherwise ignores the scaling request.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.Inner
{
    using Common;

    [ToolboxItem(false)]
    public sealed class OpInnerTimeEdit : OpTimeEdit
    {
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // Without this check, the editor would be resized on every scaling pass, whatever its
            // parent.
            if (this.HasFormOrConfigUserControlParent())
            {
                base.ScaleControl(factor, specified);
            }
        }
    }
}
