/*
 * A layout control whose constructor registers the aliased
 * OpCustomDataLayoutControlCustomizationForm type as its user customization form.
 */
using OpCustomDataLayoutControlCustomizationForm = Priteno.Common.View.WinForms.Controls.Layout.OpCustomDataLayoutControlCustomizationForm;
namespace Optima.Common.View.WinForms.Controls.Layout
{
    public class OpCustomDataLayoutControl : OpLayoutControl
    {
        public OpCustomDataLayoutControl()
        {
            RegisterUserCustomizationForm(typeof(OpCustomDataLayoutControlCustomizationForm));
        }
    }
}
