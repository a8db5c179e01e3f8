/*
 * Validates an editor value as an integer, treating a missing or empty value as valid. The error
 * text comes from a localized resource and is exposed to the designer only through
 * TooltipErrorText.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using Optima.Common.View.WinForms.ViewResources;

namespace Optima.Common.View.WinForms.iKsg24
{
    public class OpOnlyDigitsValidationRule : ValidationRule
    {
        public OpOnlyDigitsValidationRule(string name) : base(name)
        {
            ErrorsInSetter();
        }

        /// <summary>
        /// Null passes, as does any value whose Convert.ToString result is null or empty, so the
        /// rule never makes a field required.
        /// </summary>
        public override bool Validate(Control control, object value)
        {
            if (value == null)
            {
                return true;
            }

            var _clientId = Convert.ToString(value);
            if (string.IsNullOrEmpty(_clientId))
            {
                return true;
            }

            int tmpClientId;
            // The result is whatever int.TryParse accepts. "42" and " -7 " pass; "12a" fails, and
            // so does "3000000000" because it overflows Int32.
            return int.TryParse(_clientId, out tmpClientId);
        }

        /// <summary>
        /// Hides the inherited ErrorText from the property grid and from designer serialization, so
        /// designers edit the same storage through TooltipErrorText instead.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string ErrorText { get => base.ErrorText; set => base.ErrorText = value; }

        [Localizable(true)]
        public string TooltipErrorText { get => base.ErrorText; set => base.ErrorText = value; }

        /// <summary>
        /// Designer serialization pattern: the text is written only when it differs from the
        /// resource default assigned in the constructor.
        /// </summary>
        private bool ShouldSerializeTooltipErrorText() { return !Equals(TooltipErrorText, OpValidationResources.iKsg24_ClientIdDalnerix_DigitsOnly); }
        private void ErrorsInSetter() => TooltipErrorText = OpValidationResources.iKsg24_ClientIdDalnerix_DigitsOnly;
    }
}
