/*
 * Subclasses the group so it takes UnreparentableParentControlDesigner, stays off the toolbox and
 * scales only under a qualifying parent.
 */
using Optima.Common.View.WinForms.Common;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Design.Designers;
using System.ComponentModel;
using System.Windows.Forms;

using OpGroup = Optima.Common.View.WinForms.Controls.OpGroup;
using UnreparentableParentControlDesigner = Optima.Common.View.WinForms.Design.Designers.UnreparentableParentControlDesigner;
namespace GroupDesign;

[Designer(typeof(UnreparentableParentControlDesigner))]
[ToolboxItem(false)]
internal class UnreparentableGroup : OpGroup
{
    protected override void ScaleControl(System.Drawing.SizeF factor, BoundsSpecified specified)
    {
        // When HasFormOrConfigUserControlParent returns false, base scaling is skipped, so the
        // group's bounds keep their unscaled values.
        if (this.HasFormOrConfigUserControlParent()) base.ScaleControl(factor, specified);
    }
}
