/*
 * Subclasses OpRadioButton, hidden from the toolbox with UnreparentableParentControlDesigner
 * attached, whose scaling is skipped unless HasFormOrConfigUserControlParent holds.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Design.Designers;

namespace RadioButtonControls
{
    [ToolboxItem(false)]
    [Designer(typeof(UnreparentableParentControlDesigner))]
    internal class DesignTimeRadioButton : Optima.Common.View.WinForms.Controls.OpRadioButton
    {
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // Otherwise the scale factor is dropped and bounds stay as they are.
            if (this.HasFormOrConfigUserControlParent())
                base.ScaleControl(factor, specified);
        }
    }
}
