/*
 * NIP-only rule that checks the entered value with a NipValidator built from the application
 * configuration. The check runs only when no usable country-prefix editor is linked, or when that
 * editor's value is empty or "PL". IgnoreConfigSetting is stored locally and also pushed into the
 * validator. The error text appears as localizable TooltipErrorText, which defaults to
 * DefaultNipErrorText.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using Optima.Common.Logic;
using Optima.Common.Logic.Validation;
using Optima.Common.View.WinForms.Design.Editors;
using Optima.Common.View.WinForms.ViewResources;

namespace Optima.Common.View.WinForms.Components.Validation.Rule;

public class OpNipValidationRule : ValidationRule, IValidatingControlCollection
{
	private readonly NipValidator nipValidator;

	private bool ignoreConfigSetting;

	/// <summary>
	/// Optional editor holding a country prefix. It affects validation only when it is a DevExpress
	/// BaseEdit.
	/// </summary>
	private Control prefixControl;

	/// <summary>
	/// Set and read only through IValidatingControlCollection.
	/// </summary>
	private ICollection controls;

	[DefaultValue(ErrorType.Critical)]
	public new ErrorType ErrorType
	{
		get
		{
			return base.ErrorType;
		}
		set
		{
			base.ErrorType = value;
		}
	}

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

	[DefaultValue(false)]
	[Description("Walidacja niezależnie od parametru \"Sprawdzanie poprawności NIP\" w konfiguracji")]
	public bool IgnoreConfigSetting
	{
		get
		{
			return ignoreConfigSetting;
		}
		set
		{
			// Redundant writes are skipped. If the validator was not created, as at design time,
			// only the field keeps the flag.
			if (value != ignoreConfigSetting)
			{
				ignoreConfigSetting = value;
				if (nipValidator != null)
				{
					nipValidator.IgnoreConfigSetting = value;
				}
			}
		}
	}

	[DefaultValue(null)]
	[Editor(typeof(OpValidatingControlListUITypeEditor), typeof(UITypeEditor))]
	public Control PrefixControl
	{
		get
		{
			return prefixControl;
		}
		set
		{
			prefixControl = value;
		}
	}

	ICollection IValidatingControlCollection.Controls
	{
		get
		{
			return controls;
		}
		set
		{
			controls = value;
		}
	}

	public OpNipValidationRule(string name)
		: base(name)
	{
		base.ErrorType = ErrorType.Critical;
		if (!DesignModeCheck.DesignMode && OptimaContext.Instance != null)
		{
			nipValidator = new NipValidator(OptimaContext.Instance.ConfigAccess);
		}
		ResetTooltipErrorText();
	}

	public override bool Validate(Control control, object value)
	{
		// Example: a prefix of "PL" or a blank prefix leads to the NIP check, while "DE" returns
		// true without checking. A PrefixControl that is not a BaseEdit counts as no prefix.
		if (!(PrefixControl is BaseEdit) || ((BaseEdit)(object)PrefixControl).EditValue == null || ((BaseEdit)(object)PrefixControl).EditValue.ToString() == "" || ((BaseEdit)(object)PrefixControl).EditValue.ToString() == "PL")
		{
			return nipValidator.Validate(Convert.ToString(value));
		}
		return true;
	}

	/// <summary>
	/// Used by the designer by name, so the text is serialized only when it differs from
	/// DefaultNipErrorText.
	/// </summary>
	private bool ShouldSerializeTooltipErrorText()
	{
		return !object.Equals(TooltipErrorText, OpValidationResources.DefaultNipErrorText);
	}

	private void ResetTooltipErrorText()
	{
		TooltipErrorText = OpValidationResources.DefaultNipErrorText;
	}
}
