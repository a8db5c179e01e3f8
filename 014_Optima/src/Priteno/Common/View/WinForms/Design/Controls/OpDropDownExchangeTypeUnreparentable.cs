/*
 * Subclasses the exchange-type drop-down so it uses UnreparentableParentControlDesigner, is
 * excluded from the toolbox, and applies scaling conditionally.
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
public class OpDropDownExchangeTypeUnreparentable : OpDropDownExchangeType
{
    protected override void ScaleControl(System.Drawing.SizeF factor, BoundsSpecified specified)
    {
        // Base scaling runs only when HasFormOrConfigUserControlParent is true; under any other
        // parent a factor such as 2.0 is ignored and the bounds stay put.
        if (this.HasFormOrConfigUserControlParent()) base.ScaleControl(factor, specified);
    }
}
