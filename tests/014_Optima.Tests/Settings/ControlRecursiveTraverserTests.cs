/*
 * Puts two TextEdits with the same TabIndex on a shown form, gives each an error text, and expects
 * the traverser to return the one that was added first.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Settings.Common;
using Xunit;

namespace Optima.Tests.WinForms.Settings
{
    /// <summary>
    /// A form's traverser finds the first editor, in tab order, that shows an error.
    /// </summary>
    public class ControlRecursiveTraverserTests
    {
        [Fact]
        public void TwoEditorsWithErrorsAndTheSameTabIndexGiveTheFirstOfThem()
        {
            using (var form = new Form())
            {
                var first = new TextEdit { TabIndex = 0 };
                // Top = 30 places the second editor below the first; the equal TabIndex makes the
                // tab order a tie.
                var second = new TextEdit { TabIndex = 0, Top = 30 };
                form.Controls.Add(first);
                form.Controls.Add(second);
                form.Show();
                // Both error texts are set after Show, when the editors already exist on the form.
                first.ErrorText = "Pole wymagane";
                second.ErrorText = "Pole wymagane";

                // Assert.Same checks the instance itself, so the tie has to resolve to the editor
                // that was added first.
                Assert.Same(first, new ControlRecursiveTraverser(form).FirstControlWithNotEmptyErrorText);
                form.Close();
            }
        }
    }
}
