/*
 * Adds nothing to OpRadioButton; it is kept off the Visual Studio toolbox and uses
 * RadioButtonDesigner at design time.
 */
using Optima.Common.View.WinForms.Controls;

namespace RadioButtons
{
    [System.ComponentModel.Designer(typeof(ControlDesigners.RadioButtonDesigner))]
    [System.ComponentModel.ToolboxItem(false)]
    class HiddenRadioButton : OpRadioButton
    {
        public HiddenRadioButton()
        {
        }
    }
}
