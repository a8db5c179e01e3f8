/*
 * Subclasses the spin control so it takes UnreparentableParentControlDesigner, is left out of the
 * toolbox, and suppresses scaling unless a parent check succeeds.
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
using OpSpin = Optima.Common.View.WinForms.Controls.OpSpin;
using UnreparentableParentControlDesigner = Optima.Common.View.WinForms.Design.Designers.UnreparentableParentControlDesigner;
namespace Priteno.Common.View.WinForms.Design.Controls;

[Designer(typeof(UnreparentableParentControlDesigner))]
[ToolboxItem(false)]
public class OpSpinUnreparentable : OpSpin
{
    protected override void ScaleControl(System.Drawing.SizeF factor, BoundsSpecified specified)
    {
        // The base call runs only when HasFormOrConfigUserControlParent is true; otherwise a
        // factor such as 1.25 has no effect on the spin's size or location.
        if (this.HasFormOrConfigUserControlParent()) base.ScaleControl(factor, specified);
    }
}
