using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Design.Designers;
using System.ComponentModel;

namespace Priteno.Common.View.WinForms.Design.Controls;

/// <summary>
/// Adds no scaling override, so it scales through OpDropDown under every parent.
/// </summary>
[Designer(typeof(UnreparentableParentControlDesigner))]
[ToolboxItem(false)]
public class OpDropDownUnreparentable : OpDropDown
{
}
