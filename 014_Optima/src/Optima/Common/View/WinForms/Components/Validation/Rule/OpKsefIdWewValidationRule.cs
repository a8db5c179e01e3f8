/*
 * Rule that checks a text value as a KSeF internal identifier through KSeFSchemaValidator. It
 * carries its own default tooltip text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using Optima.Common.Logic.KSeF;
using Optima.Common.View.WinForms.ViewResources;

namespace Optima.Common.View.WinForms.Components.Validation.Rule;

public class OpKsefIdWewValidationRule : ValidationRule
{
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

	public OpKsefIdWewValidationRule(string name)
		: base(name)
	{
		ResetTooltipErrorText();
	}

	public override bool Validate(Control control, object value)
	{
		string str = Convert.ToString(value);
		// Empty input passes, so this rule does not make the field required. Null also passes,
		// because Convert.ToString(null) returns an empty string.
		if (string.IsNullOrEmpty(str))
		{
			return true;
		}
		return KSeFSchemaValidator.ValidateInternalIdentifier(str);
	}

	private bool ShouldSerializeTooltipErrorText()
	{
		// The default here is DefaultKsefIdWewErrorText, not the shared DefaultErrorText used by
		// the other rules.
		return !object.Equals(TooltipErrorText, OpValidationResources.DefaultKsefIdWewErrorText);
	}

	private void ResetTooltipErrorText()
	{
		TooltipErrorText = OpValidationResources.DefaultKsefIdWewErrorText;
	}
}
