/*
 * Subclasses the button without changing its behaviour; it only attaches
 * UnreparentableParentControlDesigner as the designer and hides the type from the toolbox.
 */
using Optima.Common.View.WinForms.Common;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Design.Designers;
using System.ComponentModel;

using Optima.Common.View.WinForms.Design.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpButton = Optima.Common.View.WinForms.Controls.OpButton;
using UnreparentableParentControlDesigner = Optima.Common.View.WinForms.Design.Designers.UnreparentableParentControlDesigner;
namespace Priteno.Common.View.WinForms.Design.Controls;

/// <summary>
/// The empty body means all run-time behaviour is that of OpButton.
/// </summary>
[Designer(typeof(UnreparentableParentControlDesigner))]
[ToolboxItem(false)]
public class OpButtonUnreparentable : OpButton
{
}
