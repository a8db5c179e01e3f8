/*
 * Wraps the DevExpress compare-against-control rule so that its message is edited as a localizable
 * TooltipErrorText, starting from the shared default in OpValidationResources. Both text
 * properties read and write the same base ErrorText. Each constructor resets that text to the
 * default after the base constructor runs.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using Optima.Common.View.WinForms.ViewResources;

namespace Optima.Common.View.WinForms.Components.Validation.Rule;

public class OpCompareAgainstControlValidationRule : CompareAgainstControlValidationRule
{
	/// <summary>
	/// Hidden from the property grid and from designer serialization, so only TooltipErrorText is
	/// stored for this shared text.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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

	public OpCompareAgainstControlValidationRule()
	{
		ResetTooltipErrorText();
	}

	public OpCompareAgainstControlValidationRule(string name)
		: base(name)
	{
		ResetTooltipErrorText();
	}

	public OpCompareAgainstControlValidationRule(string name, Control control)
		: base(name, control)
	{
		ResetTooltipErrorText();
	}

	public OpCompareAgainstControlValidationRule(string name, Control control, CompareControlOperator compareOperator)
		: base(name, control, compareOperator)
	{
		ResetTooltipErrorText();
	}

	/// <summary>
	/// The WinForms designer finds this method by name. The text is written to designer code only
	/// when it differs from the default.
	/// </summary>
	private bool ShouldSerializeTooltipErrorText()
	{
		return !object.Equals(TooltipErrorText, OpValidationResources.DefaultErrorText);
	}

	/// <summary>
	/// Follows the designer's Reset naming, so resetting the property restores the default text.
	/// The constructors call it too, which makes a new rule match the default that
	/// ShouldSerializeTooltipErrorText checks against.
	/// </summary>
	private void ResetTooltipErrorText()
	{
		TooltipErrorText = OpValidationResources.DefaultErrorText;
	}
}
