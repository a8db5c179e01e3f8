/*
 * Validation over a customizable view. ControlsToValidate gives the controls concerned, and
 * Validate returns a map that pairs controls with strings for that view.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Settings.Customization;

namespace Optima.Common.View.WinForms.Settings.Additional
{
    public interface IValidable
    {
        IDictionary<Control, string> Validate(ICustomizableView customizableView);
        ICollection<Control> ControlsToValidate(ICustomizableView customizableView);
    }
}
