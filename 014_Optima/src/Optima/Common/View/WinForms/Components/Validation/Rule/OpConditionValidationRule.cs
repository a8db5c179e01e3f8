/*
 * Condition-rule variant with the same message handling. ErrorText is hidden, and a localizable
 * TooltipErrorText aliases it, defaulting to OpValidationResources.DefaultErrorText. Each
 * constructor mirrors a base ConditionValidationRule overload and then applies the default text.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using Optima.Common.View.WinForms.ViewResources;

namespace Optima.Common.View.WinForms.Components.Validation.Rule;

public class OpConditionValidationRule : ConditionValidationRule
{
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	public new string ErrorText
	{
		get
		{
			return base.ErrorText;
		}
		set
		{
			base.ErrorText = value;
		}
	}

	[Localizable(true)]
	public string TooltipErrorText
	{
		get
		{
			return base.ErrorText;
		}
		set
		{
			base.ErrorText = value;
		}
	}

	public OpConditionValidationRule()
	{
		ResetTooltipErrorText();
	}

	public OpConditionValidationRule(string name)
		: base(name)
	{
		ResetTooltipErrorText();
	}

	public OpConditionValidationRule(string name, ConditionOperator op)
		: base(name, op)
	{
		ResetTooltipErrorText();
	}

	public OpConditionValidationRule(string name, ConditionOperator op, ICollection values)
		: base(name, op, values)
	{
		ResetTooltipErrorText();
	}

	public OpConditionValidationRule(string name, ConditionOperator op, object value)
		: base(name, op, value)
	{
		ResetTooltipErrorText();
	}

	public OpConditionValidationRule(string name, ConditionOperator op, object value1, object value2)
		: base(name, op, value1, value2)
	{
		ResetTooltipErrorText();
	}

	private bool ShouldSerializeTooltipErrorText()
	{
		return !object.Equals(TooltipErrorText, OpValidationResources.DefaultErrorText);
	}

	private void ResetTooltipErrorText()
	{
		TooltipErrorText = OpValidationResources.DefaultErrorText;
	}
}
