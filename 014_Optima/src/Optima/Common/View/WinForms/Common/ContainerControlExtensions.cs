/*
 * Reads the private unvalidatedControl and focusedControl fields of ContainerControl through
 * reflection, and chooses an AutoValidate mode from whether the binding manager allows leaving the
 * control that really holds focus.
 */
using Optima.Common.Helpers;
using System.Reflection;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Common
{
    public static class ContainerControlExtensions
    {
        public static Control UnvalidatedControl(this ContainerControl containerControl)
        {
            return ReflectionHelper.GetFieldInfo(typeof(ContainerControl), "unvalidatedControl").GetValue(containerControl) as Control;
        }

        public static Control FocusedControl(this ContainerControl containerControl)
        {
            FieldInfo field = ReflectionHelper.GetFieldInfo(typeof(ContainerControl), "focusedControl");
            return field.GetValue(containerControl) as Control;
        }


        public static AutoValidate AutoValidate(this ContainerControl containerControl, BindingManager bindingManager, AutoValidate defaultValue)
        {
            // The caller's default is kept in design mode, when nothing is active, or when the
            // binding manager allows leaving the real focused control; in every other case focus
            // is held until validation passes.
            if (DesignModeCheck.DesignMode || containerControl.ActiveControl == null || bindingManager.CanChangeControl(FocusFinder.GerRealFocusedControl(containerControl.ActiveControl)))
                return defaultValue;

            return System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
        }

    }
}
