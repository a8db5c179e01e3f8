/*
 * A nested table layout panel that accepts automatic scaling only when
 * HasFormOrConfigUserControlParent returns true; otherwise its own bounds stay unscaled.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.Inner
{
    using Common;

    [ToolboxItem(false)]
    public sealed class OpInnerTableLayoutPanel : OpTableLayoutPanel
    {
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // Skipping the base call leaves this control's size and location unchanged for this
            // scaling pass.
            if (this.HasFormOrConfigUserControlParent())
            {
                base.ScaleControl(factor, specified);
            }
        }
    }
}
