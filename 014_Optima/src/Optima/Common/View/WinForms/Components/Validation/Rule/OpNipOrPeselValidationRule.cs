/*
 * Rule that accepts either a PESEL or a NIP in one field and chooses the check by length. A value
 * of 11 characters goes to PeselValidator. Any other value goes to NipValidator, unless a prefix
 * editor holds a country code other than "PL". Both validators are built in the constructor from
 * the application configuration. Validate rewrites TooltipErrorText on each call, so the message
 * matches the check that ran.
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

public class OpNipOrPeselValidationRule : ValidationRule, IValidatingControlCollection
{
	private readonly NipValidator nipValidator;

	private readonly PeselValidator peselValidator;

	private bool ignoreConfigSetting;

	private Control prefixControl;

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
			// Only a change is forwarded, and it goes to the NIP validator alone. The PESEL
			// validator never receives this flag.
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

	public OpNipOrPeselValidationRule(string name)
		: base(name)
	{
		// Sets the base value directly, matching the DefaultValue attribute on ErrorType.
		base.ErrorType = ErrorType.Critical;
		// The validators are created only at run time when a context exists. In the designer they
		// stay null.
		if (!DesignModeCheck.DesignMode && OptimaContext.Instance != null)
		{
			nipValidator = new NipValidator(OptimaContext.Instance.ConfigAccess);
			peselValidator = new PeselValidator(OptimaContext.Instance.ConfigAccess);
		}
		ResetTooltipErrorText();
	}

	public override bool Validate(Control control, object value)
	{
		// Example: an 11-character value takes the PESEL branch, while a 10-digit NIP falls
		// through to the NIP handling below.
		if (Convert.ToString(value).Length == 11)
		{
			TooltipErrorText = OpValidationResources.DefaultPeselErrorText;
			return peselValidator.Validate(Convert.ToString(value));
		}
		TooltipErrorText = OpValidationResources.DefaultNipErrorText;
		// The NIP check runs when there is no DevExpress prefix editor, or when its value is null,
		// empty or "PL". Any other prefix skips the check, and the value passes.
		if (!(PrefixControl is BaseEdit) || ((BaseEdit)(object)PrefixControl).EditValue == null || ((BaseEdit)(object)PrefixControl).EditValue.ToString() == "" || ((BaseEdit)(object)PrefixControl).EditValue.ToString() == "PL")
		{
			return nipValidator.Validate(Convert.ToString(value));
		}
		return true;
	}

	private void ResetTooltipErrorText()
	{
		TooltipErrorText = OpValidationResources.DefaultNipErrorText;
	}
}
