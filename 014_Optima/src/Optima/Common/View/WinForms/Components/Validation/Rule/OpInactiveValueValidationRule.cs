/*
 * Validation rule that fails when a control implementing IInactiveValueControl reports the value
 * as inactive, and passes for any other control. Its error text follows InactiveValueType.
 * Changing the type resets the text to that type's default, and while a type other than None is
 * set, DefaultErrorText refuses any other text. The error type defaults to User5.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.ViewResources;

namespace Optima.Common.View.WinForms.Components.Validation.Rule
{
    public class OpInactiveValueValidationRule : ValidationRule
	{
		private InactiveValueType _inactiveValueType;

		public OpInactiveValueValidationRule([Localizable(false)] string name)
			: base(name)
		{
			_inactiveValueType = InactiveValueType.None;
			base.ErrorType = ErrorType.User5;
		}

		public override bool Validate(Control control, object value)
		{
			var inactiveValueControl = control as IInactiveValueControl;
			if (inactiveValueControl != null)
			{
				return !inactiveValueControl.IsValueInactive(value);
			}
			return true;
		}

		[DefaultValue(ErrorType.User5)]
		public new ErrorType ErrorType
		{
			get { return base.ErrorType; }
			set { base.ErrorType = value; }
		}

		[DefaultValue(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new bool CaseSensitive
		{
			get { return base.CaseSensitive; }
			set { base.CaseSensitive = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new string ErrorText
		{
			get { return base.ErrorText; }
			set { base.ErrorText = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string DefaultErrorText
		{
			get { return ErrorText; }
			set
			{
				// Example: with FormaPlatnosci set, only the NieaktywnaFormaPlatnosci resource
				// text is stored. Switching back to None gives an empty default, which is accepted
				// and clears the text.
				if (InactiveValueType == InactiveValueType.None || value == GetDefaultTextByInactiveValueType())
				{
					ErrorText = value;
				}
			}
		}

		[DefaultValue(InactiveValueType.None)]
		public InactiveValueType InactiveValueType
		{
			get { return _inactiveValueType; }
			set
			{
				if (_inactiveValueType != value)
				{
					_inactiveValueType = value;
					RefreshErrorText();
				}
			}
		}

		private bool ShouldSerializeDefaultErrorText()
		{
			// Only a custom text under None is serialized, because texts for a specific type are
			// rebuilt when that type is set.
			if (InactiveValueType == InactiveValueType.None)
			{
				return !Equals(DefaultErrorText, string.Empty);
			}
			return false;
		}
		private void RefreshErrorText()
		{
			DefaultErrorText = GetDefaultTextByInactiveValueType();
		}

		private string GetDefaultTextByInactiveValueType()
		{
			switch (InactiveValueType)
			{
				case InactiveValueType.FormaPlatnosci:
					return OpValidationResources.NieaktywnaFormaPlatnosci;
			}
			return string.Empty;
		}
	}
}
