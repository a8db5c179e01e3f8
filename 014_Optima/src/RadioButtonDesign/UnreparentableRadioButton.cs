/*
 * Subclasses the radio button so it takes UnreparentableParentControlDesigner, is hidden from the
 * toolbox, and scales conditionally.
 */
using Optima.Common.View.WinForms.Common;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Design.Designers;
using System.ComponentModel;
using System.Windows.Forms;

using OpRadioButton = Optima.Common.View.WinForms.Controls.OpRadioButton;
using UnreparentableParentControlDesigner = Optima.Common.View.WinForms.Design.Designers.UnreparentableParentControlDesigner;
namespace RadioButtonDesign;

[Designer(typeof(UnreparentableParentControlDesigner))]
[ToolboxItem(false)]
internal class UnreparentableRadioButton : OpRadioButton
{
    protected override void ScaleControl(System.Drawing.SizeF factor, BoundsSpecified specified)
    {
        // Base scaling happens only if HasFormOrConfigUserControlParent returns true; otherwise
        // the requested factor is dropped and the bounds are unchanged.
        if (this.HasFormOrConfigUserControlParent()) base.ScaleControl(factor, specified);
    }
}
