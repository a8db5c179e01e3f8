/*
 * Runs the list customization end to end on a dedicated STA thread. It builds a context, registers
 * the views, opens the company list through the view manager and opens the user-columns screen
 * over it. It then adds a user column and presses Export, opens a second screen and presses
 * Import. A WinForms timer answers every file dialog it finds by typing the temporary path and
 * pressing the accept button, so Export writes that file and Import reads it back. Results and any
 * exception are kept in locals and asserted on the test thread once the worker ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Optima.Common;
using Optima.Common.DataAccess;
using Optima.Common.Logic;
using Optima.Common.Logic.Filters;
using Optima.Common.View;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Filters.Parser;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.ViewResources;
using OptimaCommonView.Tests;
using Priteno.Common.View.WinForms.Messages;
using Xunit;

namespace Optima.Tests.WinFormsViews
{
    /// <summary>
    /// A list's user columns, changed on the customization screen (UserColumnsSettingsView) opened over the company list
    /// as its caller AdditionalSettDesignView builds it, exported by the screen's Export button to a file and read back by
    /// Import on a fresh screen; the file dialogs are answered as a user answers them (a file name, then Save/Open).
    /// </summary>
    [Collection("OptimaAccess sign-in")]
    public class ListLayoutExportTests
    {
        /// <summary>
        /// The root window for the view manager. It satisfies IRootView with events that are never
        /// raised and an empty Initialize.
        /// </summary>
        private class RootForm : Form, IRootView
        {
            public event EventHandler Initialized;
            public event CancelEventHandler ViewClosing;
            public event EventHandler ViewClosed;
            public event EventHandler SessionEnding;
            public void Initialize() { }
        }

        /// <summary>
        /// Builds the customization screen from the list itself. The list's procedure id and its
        /// customizable control's name select the customization info, and the list's data provider
        /// and current non-customized field names go to the screen.
        /// </summary>
        private static UserColumnsSettingsView Customize(ViewContext viewContext, Form list)
        {
            var view = (ICustomizableProviderListView)list;
            var info = new AdditionalSettings().ListCustomization.GetListCustomizationInfo((int)((IProceduralView)list).ProcedureId, null, view.CustomizableListControl.CustomizationName);
            var screen = new UserColumnsSettingsView(viewContext, info, view.DataProviderForCustomization, view.CustomizableListControl.CurrentNonCustomizedFieldNames);
            // Shown with the list as owner. DoEvents then processes the pending messages before
            // the test touches the screen.
            screen.Show(list);
            Application.DoEvents();
            return screen;
        }

        /// <summary>
        /// Finds the named control anywhere in the form's control tree and presses it as a click
        /// would. First throws if no control has that name.
        /// </summary>
        private static void Click(Control form, string name) => ((IButtonControl)form.Controls.Find(name, true).First()).PerformClick();

        [Fact]
        public void ColumnsExportedFromTheCustomizationScreenAreImportedBack()
        {
            // A GUID in the file name keeps repeated runs from reading each other's file.
            string path = Path.Combine(Path.GetTempPath(), "list-layout-columns-" + Guid.NewGuid() + ".xml");
            var messages = new List<string>();
            string exported = null, imported = null;
            Exception error = null;
            // The WinForms forms and file dialogs run on this separate thread, which is set to a
            // single-threaded apartment below.
            var thread = new Thread(() =>
            {
                try
                {
                    // The Collection attribute on the class groups this test with the others
                    // sharing the OptimaAccess sign-in, so xUnit does not run them in parallel.
                    OptimaContext context = LoginPresenterTests.Context(null);
                    context.Version = VersionFactory.GetAssemblyFileVersion(); // as the start's LoginService sets it
                    // The registry is filled by CommonViewInit, so CreateView below can resolve
                    // the list's ViewId.
                    var registry = new ViewTypeRegistry();
                    registry.BeginInit();
                    new CommonViewInit().RegisterViews(registry);
                    registry.EndInit();
                    context.FilterParserFactory = new FilterParserFactory();
                    context.FilterRepositoryFactory = new FilterRepositoryFactory();
                    context.ApplicationInfo = new ApplicationInfo();
                    context.ProcedureViewConverter = registry;
                    // Set on the static before any list is created, so list data providers built
                    // from here on see this context.
                    ListDataProviderBase.Context = context;
                    using (var viewContext = new ViewContext())
                    using (var root = new RootForm())
                    using (var closer = new TestMessageCloser(messages.Add))
                    using (var fileDialog = new System.Windows.Forms.Timer { Interval = 100 })
                    {
                        // The view manager gets fake repositories for view and additional
                        // settings, so the screens do not go to the stored settings.
                        viewContext.ViewManager = new ViewManager(viewContext, root, registry, new ViewSettingsRepositoryFake(), new AdditionalSettingsRepositoryFake(), context);
                        context.MessageShower = new MessageShower(viewContext.ViewManager);
                        // The save/open dialog: the file name typed, then its Save/Open button.
                        fileDialog.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "DialogForm").ToList().ForEach(dialog =>
                        {
                            // The dialog's drop-down combo box takes the path, and the accept
                            // button then confirms it for either Save or Open.
                            dialog.Controls.OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                            ((IButtonControl)dialog.AcceptButton).PerformClick();
                        });
                        // The timer ticks every 100 ms through the message loop a modal dialog
                        // runs, so it can reach the file dialogs opened by the clicks below.
                        fileDialog.Start();
                        using (var list = (Form)viewContext.ViewManager.CreateView(ViewId.BazListaView))
                        {
                            list.Show();
                            using (var screen = Customize(viewContext, list))
                            {
                                // A user column as the columns grid adds it (its rows are the screen's ColumnsInfo).
                                screen.ListCustomizationInfo.ColumnsInfo.Add(new UserColumnInfo { Caption = "Nazwa wielkimi", DataExpression = "UPPER(Baz_Nazwa)" });
                                // Export opens a save dialog that the timer fills with path. The
                                // click returns only after the modal dialog closes, so the file
                                // can be read right after.
                                Click(screen, "uxExportButton");
                            }
                            // The file is read between the two screens, so its content can be
                            // checked apart from the import.
                            exported = File.ReadAllText(path);
                            using (var screen = Customize(viewContext, list))
                            {
                                // Import on a fresh screen opens an open dialog, which the timer
                                // answers with the same path.
                                Click(screen, "uxImportButton");
                                // Joins each column as "caption = expression", so a single
                                // imported column gives exactly the string asserted at the end.
                                imported = string.Join(", ", screen.ListCustomizationInfo.ColumnsInfo.Select(c => c.Caption + " = " + c.DataExpression));
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            // The apartment state must be set before Start, because it cannot be changed once the
            // thread runs.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // The two-minute limit turns a dialog that never gets answered into a failed assertion
            // instead of an endless wait.
            Assert.True(thread.Join(TimeSpan.FromMinutes(2)));
            // The file is deleted before the remaining asserts, so a failure in them does not
            // leave it behind.
            File.Delete(path);
            // An exception on the worker thread would otherwise go unseen. It is checked first, so
            // its presence explains any later mismatch.
            Assert.Null(error);
            Assert.Contains("UPPER(Baz_Nazwa)", exported);
            Assert.Equal("Nazwa wielkimi = UPPER(Baz_Nazwa)", imported);
        }
    }
}
