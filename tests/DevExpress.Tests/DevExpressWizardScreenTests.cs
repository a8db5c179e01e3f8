/*
 * Opens a wizard screen built from OpWizard, one WizardPage, an OpLabel and an
 * OpCheckedListBoxControl bound to a DataTable, set up in the same order of calls as
 * designer-generated code, and checks what the shown form displays. All WinForms work runs on one
 * STA thread started by RunSta. The test shows the form, pumps pending messages once with
 * DoEvents, then checks visibility, the selected page, the list's items and which control holds
 * the focus.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// A wizard screen of the program (OpWizard, the frame of the wizard views) built the way their InitializeComponent
    /// builds it, on the DevExpress stand-in, opened under Xvfb.
    /// </summary>
    public class DevExpressWizardScreenTests
    {
        /// <summary>
        /// WinForms controls need a single-threaded apartment. An exception on this worker thread
        /// would not fail the test by itself, so it is captured, and after Join it is rethrown on
        /// the test thread with the original as the inner exception.
        /// </summary>
        private static void RunSta(Action body)
        {
            Exception error = null;
            var thread = new Thread(() => { try { body(); } catch (Exception e) { error = e; } });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null) throw new Exception("On the STA thread: " + error.Message, error);
        }

        [Fact]
        public void WizardScreenShowsItsPageWithTheListRowsAndFocusesNext()
        {
            RunSta(() =>
            {
                var table = new DataTable();
                table.Columns.Add("Nazwa");
                // Three rows in this order; the list shows them through DisplayMember "Nazwa".
                foreach (var name in new[] { "Kasa", "Bank", "Rozrachunki" }) table.Rows.Add(name);

                using (var form = new Form { ClientSize = new Size(600, 400) })
                {
                    var wizard = new OpWizard();
                    var page = new WizardPage { Text = "Rejestry" };
                    var label = new OpLabel { Text = "Rejestry:", Location = new Point(10, 10) };
                    var list = new OpCheckedListBoxControl { Location = new Point(10, 40), Size = new Size(200, 120), DataSource = table, DisplayMember = "Nazwa" };
                    ((ISupportInitialize)wizard).BeginInit();
                    // BeginInit and SuspendLayout before the children are added, then EndInit and
                    // ResumeLayout(false) after, as generated setup code does. The page is added
                    // both as a child control and to Pages.
                    wizard.SuspendLayout();
                    wizard.Controls.Add(page);
                    wizard.Pages.AddRange(new BaseWizardPage[] { page });
                    page.Controls.Add(label);
                    page.Controls.Add(list);
                    form.Controls.Add(wizard);
                    ((ISupportInitialize)wizard).EndInit();
                    wizard.ResumeLayout(false);

                    form.Show();
                    // Handles the queued messages so that load handlers and layout run before the
                    // checks.
                    Application.DoEvents();

                    Assert.True(wizard.Visible);
                    // With only one page, the wizard selects it.
                    Assert.Same(page, wizard.SelectedPage);
                    Assert.True(page.Visible && label.Visible && list.Visible);
                    // Item texts come from the bound rows, in row order.
                    Assert.Equal(new[] { "Kasa", "Bank", "Rozrachunki" }, Enumerable.Range(0, list.ItemCount).Select(list.GetItemText));
                    // OpWizard.OnLoaded puts the focus on the wizard's Next button once it has loaded.
                    var next = (BaseButton)ReflectionHelper.GetField(typeof(WizardControl), wizard, "btnNext");
                    // btnNext is a private field of WizardControl, read by reflection to compare
                    // it with the form's focused control.
                    Assert.Same(next, form.ActiveControl);
                    // Closed inside the using; the form is then disposed.
                    form.Close();
                }
            });
        }
    }
}
