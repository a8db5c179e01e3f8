using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using Optima.Common.Logic.Apfino;

namespace Optima.Common.View.WinForms.Components.Validation.Rule
{
    /// <summary>
    /// The phone number of the Apfino create-account wizards: valid when, normalized as the portal gets it
    /// (ApfinoOptimaWrapper.NormalizePhone: the +48/0048 prefix, spaces and signs dropped), it holds digits only.
    /// </summary>
    public class OpApfinoPhponeValidationRule : ValidationRule
    {
        public override bool Validate(Control control, object value)
        {
            string phone = ApfinoOptimaWrapper.NormalizePhone(Convert.ToString(value));
            return !string.IsNullOrEmpty(phone) && phone.All(char.IsDigit);
        }
    }
}
