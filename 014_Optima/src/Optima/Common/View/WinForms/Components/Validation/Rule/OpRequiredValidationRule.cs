/*
 * Required-field rule. A value passes only when it is present and differs from the default value
 * registered for the control and, for IEmptyValueProvider controls, also from the control's empty
 * value. Controls that request custom required validation decide the result themselves.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraEditors.DXErrorProvider;
using EmptyValues;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Components.Validation;
using Optima.Common.View.WinForms.Controls;

using DefaultValueRegistrationInfo = Priteno.Common.View.WinForms.Controls.DefaultValueRegistrationInfo;
namespace Optima.Common.View.WinForms.Components.Validation.Rule
{
    public class OpRequiredValidationRule : ConditionValidationRule
	{
		private readonly DefaultValueRegistrationInfo _defaultValueRegistrationInfo;

		public OpRequiredValidationRule([Localizable(false)] string name) : base(name)
		{
			_defaultValueRegistrationInfo = new DefaultValueRegistrationInfo();
		}

		public override bool Validate(Control control, object value)
		{
			var customControl = control as ICustomRequiredValidationRuleControl;
			if (customControl != null && customControl.NeedsCustomRequiredValidationRule)
			{
				return customControl.CustomRequiredIntValidate();
			}

			// Null, DBNull and the empty string count as missing, and the later checks run only on
			// values that are present.
			bool result = value != null && value != DBNull.Value && !string.Empty.Equals(value);

			if (result)
			{
				object defaultValue = _defaultValueRegistrationInfo.GetDefaultValue(control);
				if (value is string && defaultValue is string)
				{
					// Example: value "abc" against default "ABC" with CaseSensitive off compares
					// equal, so the rule fails.
					result = string.Compare((string) value, (string) defaultValue, (CaseSensitive) ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase) != 0;
				}
				else
				{
					result = !Equals(value, defaultValue);
				}

				if (control is IEmptyValueProvider)
				{
					object emptyValue = ((IEmptyValueProvider) control).EmptyValue;

					// Numbers use NumericValuesEquals because Equals returns false for boxed
					// values of different types, such as int 0 and decimal 0m.
					if (value.IsNumeric() && emptyValue.IsNumeric())
					{
						result &= !CommonExtensions.NumericValuesEquals(value, emptyValue);
					}
					else
					{
						result &= !Equals(value, emptyValue);
					}
				}
			}
			return result;
		}
	}
}
