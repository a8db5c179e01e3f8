/*
 * Subclasses the text box so it uses UnreparentableParentControlDesigner, stays off the toolbox,
 * and scales only under a parent that passes a check.
 */
using Optima.Common.View.WinForms.Common;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Design.Designers;
using System.ComponentModel;
using System.Windows.Forms;

using Optima.Common.View.WinForms.Design.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpTextBox = Optima.Common.View.WinForms.Controls.OpTextBox;
using UnreparentableParentControlDesigner = Optima.Common.View.WinForms.Design.Designers.UnreparentableParentControlDesigner;
namespace Priteno.Common.View.WinForms.Design.Controls;

[Designer(typeof(UnreparentableParentControlDesigner))]
[ToolboxItem(false)]
public class OpTextBoxUnreparentable : OpTextBox
{
    protected override void ScaleControl(System.Drawing.SizeF factor, BoundsSpecified specified)
    {
        // When HasFormOrConfigUserControlParent is false the base scaling is skipped, so the text
        // box keeps the size and location it had before, whatever the factor.
        if (this.HasFormOrConfigUserControlParent()) base.ScaleControl(factor, specified);
    }
}
