/*
 * Subclasses the currency drop-down so it takes UnreparentableParentControlDesigner, is kept off
 * the toolbox, and scales only when a parent check succeeds.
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
using UnreparentableParentControlDesigner = Optima.Common.View.WinForms.Design.Designers.UnreparentableParentControlDesigner;
namespace Priteno.Common.View.WinForms.Design.Controls;

[Designer(typeof(UnreparentableParentControlDesigner))]
[ToolboxItem(false)]
public class OpDropDownCurrencyUnreparentable : OpDropDownCurrency
{
    protected override void ScaleControl(System.Drawing.SizeF factor, BoundsSpecified specified)
    {
        // A false HasFormOrConfigUserControlParent result skips base scaling entirely, so the
        // control's size and location stay as they were for any factor.
        if (this.HasFormOrConfigUserControlParent()) base.ScaleControl(factor, specified);
    }
}
