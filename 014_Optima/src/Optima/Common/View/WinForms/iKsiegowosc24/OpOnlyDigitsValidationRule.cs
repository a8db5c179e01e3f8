/*
 * Validates that an editor's text, if any, parses as a 32-bit integer, with a localizable error
 * message that defaults to a resource string.
 */
using DevExpress.XtraEditors.DXErrorProvider;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Optima.Common.View.WinForms.ViewResources;

namespace Optima.Common.View.WinForms.iKsiegowosc24
{
	public class OpOnlyDigitsValidationRule : ValidationRule
	{
		public OpOnlyDigitsValidationRule(string name)
		: base(name)
		{
			TooltipErrorText = OpValidationResources.iKsg24_ClientIdDalnerix_DigitsOnly;
		}
		
		public override bool Validate(Control control, object value)
		{
		    // Null and empty input both pass, so the rule never makes the field required.
		    // Otherwise int.TryParse decides: "123" and "-5" pass, "12a" fails, and "12345678901"
		    // fails because it is outside the Int32 range.
		    if (value == null)
		        return true;

		    string s = Convert.ToString(value);
		    if (string.IsNullOrEmpty(s))
		        return true;
		
		    int temp;
		    bool result = int.TryParse(Convert.ToString(s), out temp);
		    return result;
		}
		
		[
		    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		    Browsable(false)
		]
		    public string ErrorText
		{
		    get { return base.ErrorText; }
		    set { base.ErrorText = value; }
		}
		
		[
		    Localizable(true),
		]
		public string TooltipErrorText
		{
		    get { return base.ErrorText; }
		    set { base.ErrorText = value; }
		}
		
		/// <summary>
		/// Under the WinForms designer convention, this returns false while the message equals the
		/// default resource, so only a changed message is written into designer code.
		/// </summary>
		private bool ShouldSerializeTooltipErrorText()
		{
		    return !object.Equals(TooltipErrorText, OpValidationResources.iKsg24_ClientIdDalnerix_DigitsOnly);
		}
	}
}
