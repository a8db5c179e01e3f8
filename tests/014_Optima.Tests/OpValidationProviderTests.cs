/*
 * Shows a form holding a single empty OpTextBox, gives it an IsNotBlank rule left at its default
 * error type, and expects validation to fail.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The validation provider checks every control that carries a rule before a form is saved.
    /// </summary>
    public class OpValidationProviderTests
    {
        [Fact]
        public void EmptyControlFailsARuleLeftAtTheDefaultErrorType()
        {
            using (var provider = new OpValidationProvider())
            using (var form = new Form())
            {
                var box = new OpTextBox();
                form.Controls.Add(box);
                // The form is shown before the rule is set, so the box is created and visible when
                // it is checked.
                form.Show();
                provider.SetValidationRule(box, new ConditionValidationRule("notBlank", ConditionOperator.IsNotBlank));

                // The box's text is empty, so the IsNotBlank rule fails and Validate returns
                // false.
                Assert.False(provider.Validate());
                form.Close();
            }
        }
    }
}
