/*
 * Validation rule that passes a value when EmailValidator accepts its string form. It shows the
 * rule's error text in the designer as a localizable tooltip text, which starts as the default
 * email message.
 */
using System;
using DevExpress.XtraEditors.DXErrorProvider;
using Optima.Common.Logic.Validation;
using Optima.Common.View.WinForms.ViewResources;
using System.ComponentModel;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Components.Validation.Rule
{
    public class OpEmailValidationRule : ValidationRule
	{
		private readonly EmailValidator _emailValidator;

		public OpEmailValidationRule()
			: this(null)
		{
		}

		public OpEmailValidationRule([Localizable(false)] string name)
			: base(name)
		{
			// The validator is created only outside design mode, so at design time the rule holds
			// just its texts.
			if (!DesignModeCheck.DesignMode)
			{
				_emailValidator = new EmailValidator();
			}
			InitDefaultValues();
		}

		public override bool Validate(Control control, object value)
		{
			// Convert.ToString turns null into an empty string, so the validator always gets a
			// string.
			var result = _emailValidator.Validate(Convert.ToString(value));
			return result;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string ErrorText
		{
			get { return base.ErrorText; }
			set { base.ErrorText = value; }
		}

		[Localizable(true)]
		public string TooltipErrorText
		{
			get { return base.ErrorText; }
			set { base.ErrorText = value; }
		}

		/// <summary>
		/// The designer writes the tooltip text only when it differs from the default resource.
		/// </summary>
		private bool ShouldSerializeTooltipErrorText()
		{
			return !Equals(TooltipErrorText, OpValidationResources.DefaultEmailErrorText);
		}

		private void InitDefaultValues()
		{
			TooltipErrorText = OpValidationResources.DefaultEmailErrorText;
		}
	}
}
