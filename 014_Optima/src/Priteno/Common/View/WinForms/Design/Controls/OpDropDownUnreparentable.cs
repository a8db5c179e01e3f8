/*
 * Subclasses the drop-down without adding behaviour; the only additions are the
 * UnreparentableParentControlDesigner designer and the ToolboxItem(false) mark.
 */
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Design.Designers;
using System.ComponentModel;

using Optima.Common.View.WinForms.Design.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpDropDown = Optima.Common.View.WinForms.Controls.OpDropDown;
using UnreparentableParentControlDesigner = Optima.Common.View.WinForms.Design.Designers.UnreparentableParentControlDesigner;
namespace Priteno.Common.View.WinForms.Design.Controls;

/// <summary>
/// The empty body means all run-time behaviour is inherited unchanged from OpDropDown.
/// </summary>
[Designer(typeof(UnreparentableParentControlDesigner))]
[ToolboxItem(false)]
public class OpDropDownUnreparentable : OpDropDown
{
}
