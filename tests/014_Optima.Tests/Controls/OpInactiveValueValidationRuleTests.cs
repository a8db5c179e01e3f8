using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Components.Validation.Rule;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.ViewResources;
using Xunit;

namespace Optima.Tests.WinForms.Controls
{
	/// <summary>
	/// The inactive-value rule fails a value its control marks inactive, and a chosen value kind fixes the message.
	/// </summary>
	public class OpInactiveValueValidationRuleTests
	{
		/// <summary>An editor whose "OLD" entry is no longer active (as a withdrawn payment form would be).</summary>
		private class EditorWithInactiveEntry : TextEdit, IInactiveValueControl
		{
			public event EventHandler AfterEditValueChanged { add { } remove { } }

			public bool IsValueInactive(object value) => Equals(value, "OLD");
		}

		[Fact]
		public void FailsOnlyTheValueTheControlMarksInactive()
		{
			var rule = new OpInactiveValueValidationRule("uxFormaPlatnosci");
			using (var editor = new EditorWithInactiveEntry())
			using (var plain = new TextBox())
			{
				Assert.False(rule.Validate(editor, "OLD"));
				Assert.True(rule.Validate(editor, "NEW"));
				// A control that cannot tell inactive values passes whatever it holds.
				Assert.True(rule.Validate(plain, "OLD"));
			}
		}

		[Fact]
		public void AChosenValueKindKeepsItsOwnMessage()
		{
			var rule = new OpInactiveValueValidationRule("uxFormaPlatnosci");
			rule.DefaultErrorText = "any text";
			Assert.Equal("any text", rule.ErrorText);

			rule.InactiveValueType = InactiveValueType.FormaPlatnosci;
			Assert.Equal(OpValidationResources.NieaktywnaFormaPlatnosci, rule.ErrorText);
			rule.DefaultErrorText = "other text";
			Assert.Equal(OpValidationResources.NieaktywnaFormaPlatnosci, rule.ErrorText);
		}
	}
}
