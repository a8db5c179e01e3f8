/*
 * Validation rule that checks a value as a PESEL through PeselValidator, with a localizable
 * tooltip message that defaults to the resource text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using Optima.Common.Logic;
using Optima.Common.Logic.Validation;
using Optima.Common.View.WinForms.ViewResources;

namespace Optima.Common.View.WinForms.Components.Validation.Rule
{
	public class OpPeselValidationRule : ValidationRule
	{
		private readonly PeselValidator _peselValidator;

		public OpPeselValidationRule(string name) : base(name)
		{
			// The validator is created only outside design mode and only once OptimaContext
			// exists, because it needs that context's ConfigAccess.
			if (!DesignModeCheck.DesignMode && OptimaContext.Instance != null)
				_peselValidator = new PeselValidator(OptimaContext.Instance.ConfigAccess);
			TooltipErrorText = OpValidationResources.DefaultPeselErrorText;
		}

		public override bool Validate(Control control, object value)
		{
			// Convert.ToString turns null into an empty string before the check.
			return _peselValidator.Validate(Convert.ToString(value));
		}

		/// <summary>
		/// Hidden from the designer because it shares its backing value with TooltipErrorText,
		/// which is the one that gets serialized.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string ErrorText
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
		/// Serialized only when the text differs from the default resource text.
		/// </summary>
		private bool ShouldSerializeTooltipErrorText()
		{
			return !Equals(TooltipErrorText, OpValidationResources.DefaultPeselErrorText);
		}

	}
}
