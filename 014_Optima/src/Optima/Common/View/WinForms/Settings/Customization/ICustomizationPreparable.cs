/*
 * Prepares a control for customization. BeforeCustomization returns a list of controls, and
 * AfterCustomization receives a clone control.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Settings.Customization
{
    public interface ICustomizationPreparable
    {
        List<Control> BeforeCustomization();

        void AfterCustomization(Control clone);
    }
}
