/*
 * Subclasses OpCheckBox unchanged, hiding it from the toolbox and attaching
 * UnreparentableParentControlDesigner as its designer.
 */
using System.ComponentModel;

namespace CheckBoxControls
{
    [ToolboxItem(false)]
    [Designer(typeof(Optima.Common.View.WinForms.Design.Designers.UnreparentableParentControlDesigner))]
    internal class DesignTimeCheckBox : Optima.Common.View.WinForms.Controls.OpCheckBox
    { }
}
