/*
 * Subclasses the accordion container so it uses UnreparentableParentControlDesigner, stays off the
 * toolbox, and hooks ControlGotFocus to mouse-capture changes without calling the base attach or
 * detach code.
 */
using Priteno.Common.View.WinForms.Controls;
using System.ComponentModel;
using System.Windows.Forms;

using OpAccordionContainer = Optima.Common.View.WinForms.Controls.OpAccordionContainer;
using OpGroup = Optima.Common.View.WinForms.Controls.OpGroup;
using UnreparentableParentControlDesigner = Optima.Common.View.WinForms.Design.Designers.UnreparentableParentControlDesigner;
namespace AccordionDesign;

[Designer(typeof(UnreparentableParentControlDesigner))]
[ToolboxItem(false)]
internal class UnreparentableAccordionContainer : OpAccordionContainer
{
    protected override void AttachToEnterEvent(Control c)
    {
        // OpGroups already keyed in registeredControls get no handler; every other control,
        // including an unregistered OpGroup, gets one.
        if (!(c is OpGroup group) || !registeredControls.ContainsKey(group)) c.MouseCaptureChanged += ControlGotFocus;
    }

    protected override void DetatchFromEnterEvent(Control c)
    {
        // Runs for every control; removing a handler that was never added changes nothing.
        c.MouseCaptureChanged -= ControlGotFocus;
    }
}
