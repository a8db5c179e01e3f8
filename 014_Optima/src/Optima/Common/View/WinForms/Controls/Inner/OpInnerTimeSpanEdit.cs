/*
 * A nested time span editor that rescales its own bounds only when
 * HasFormOrConfigUserControlParent returns true and otherwise ignores the scaling request.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.Inner
{
    using Common;

    [ToolboxItem(false)]
    public sealed class OpInnerTimeSpanEdit : OpTimeSpanEdit
    {
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // When the check fails, the base method is not called, so the factor is never applied
            // to this editor.
            if (this.HasFormOrConfigUserControlParent())
            {
                base.ScaleControl(factor, specified);
            }
        }
    }
}
