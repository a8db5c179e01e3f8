/*
 * Checks a NIP entered in a control in two steps: the base NIP check runs first, and then the
 * value is rejected if it equals the company's own stamp NIP. Each failure sets its own error
 * text. Context is null after construction, so it must be assigned before a non-empty value is
 * validated.
 */
using Optima.Common.View.WinForms.Components.Validation;
using Optima.Common.Logic;
using Optima.Common.Logic.Validation;
using System;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Properties;

namespace Optima.Common.View.WinForms.iKsg24
{
    public class OpiKsg24NipValidationRule : OpNipValidationRule
    {
        /// <summary>
        /// Must be set before validating a non-empty value, because the own-stamp comparison reads
        /// through it.
        /// </summary>
        public OptimaContext Context;

        private readonly NipValidator validator;
        /// <summary>
        /// Captured at construction so the base error message can be restored after the own-stamp
        /// message has replaced it.
        /// </summary>
        private string OriginalErrorText;

        /// <param name="name">Nazwa reguły walidacji.</param>
        public OpiKsg24NipValidationRule(string name)
            : base(name)
        {
            Context = null;
            OriginalErrorText = this.ErrorText;
        }

        /// <summary>
        /// Metoda dokonująca walidacji.
        /// </summary>
        /// <param name="control">Kontrolka mająca być walidowana.</param>
        /// <param name="value">Wartość wprowadzona w kontrolkę.</param>
        /// <returns>Zwraca prawdę jeżeli kontrolka przeszła walidację.</returns>
        public override bool Validate(Control control, object value)
        {
            if (!base.Validate(control, value))
            {
                // Restores the base message, since an earlier call may have left the own-stamp
                // message in place.
                this.TooltipErrorText = this.ErrorText = this.OriginalErrorText;
                return false;
            }

            if (value == null) return true;


            string valueString = Convert.ToString(value);
            if (String.IsNullOrEmpty(valueString)) return true;

            // Hyphens are stripped from both sides, so "123-456-78-90" matches "1234567890". True
            // means the value differs from the company's own NIP.
            bool result = Convert.ToString(valueString).Replace("-", "") != Context.OptimaAccess.GlobalVariables.PieczatkaNipE.Replace("-", "");

            if (!result)
                this.TooltipErrorText = this.ErrorText = Properties.iKsiegowosc24Resources.CannotSetYourOwnStamp;

            return result;
        }
    }
}
