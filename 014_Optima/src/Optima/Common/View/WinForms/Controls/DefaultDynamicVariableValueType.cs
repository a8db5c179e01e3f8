// DefaultDynamicVariableValueType: declared nowhere in the first commit; OpFilterPanel asks it the default
// value type of the dynamic variable a filter control gives. Written after its sibling
// DefaultValueRegistrationInfo (the same DefaultRegistrationInfo lookup by control type).
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.WinForms.Controls.Infrastructure;

namespace Optima.Common.View.WinForms.Controls
{
	/// <summary>
	/// The value type of a filter control's variable, looked up by the control's type: dates give a date,
	/// check boxes a boolean, numeric editors a number, lookups the record id; anything else text.
	/// </summary>
	public class DefaultDynamicVariableValueType : DefaultRegistrationInfo<Control, DynamicVariableValueType>
	{
		static DefaultDynamicVariableValueType()
		{
			Register(typeof(Control), DynamicVariableValueType.Text);
			Register(typeof(DateEdit), DynamicVariableValueType.Date);
			Register(typeof(CheckEdit), DynamicVariableValueType.Boolean);
			Register(typeof(SpinEdit), DynamicVariableValueType.DecimalNumber);
			Register(typeof(CalcEdit), DynamicVariableValueType.DecimalNumber);
			Register(typeof(OpLookupInPlaceEdit), DynamicVariableValueType.IntegerNumber);
		}
	}
}
