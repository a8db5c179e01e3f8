using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Analizy;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.ViewResources;
using OptimaCommonView.Tests;
using Priteno.Common.View.WinForms.Messages;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The analysis editor over the program's context on the configuration database of 013's tests: its "protect
    /// editing" button opens the password dialog modally, and the password the user enters there and saves becomes
    /// the analysis's password.
    /// </summary>
    [Collection("OptimaAccess sign-in")]
    public class EdycjaAnalizyViewTests
    {
        private class RootForm : Form, IRootView
        {
            public event EventHandler Initialized;
            public event CancelEventHandler ViewClosing;
            public event EventHandler ViewClosed;
            public event EventHandler SessionEnding;
            public void Initialize() { }
        }

        [Fact]
        public void PasswordSavedInTheProtectionDialogIsStored()
        {
            var messages = new List<string>();
            var analysis = new Analiza(false, 0, null);
            string stored = null;
            bool dialogSeen = false;
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    OptimaContext context = LoginPresenterTests.Context(null);
                    // As the start's LoginService prepares the access: its password manager encodes the password.
                    context.OptimaAccess.InitApplicationWithoutLocking(context.OptimaAccess.OptimaCoreLoginManager);
                    using (var viewContext = new ViewContext())
                    using (var root = new RootForm())
                    using (var closer = new TestMessageCloser(messages.Add))
                    using (var user = new System.Windows.Forms.Timer { Interval = 200 })
                    {
                        viewContext.ViewManager = new ViewManager(viewContext, root, new ViewTypeRegistry(), new ViewSettingsRepositoryFake(), new AdditionalSettingsRepositoryFake(), context);
                        context.MessageShower = new MessageShower(viewContext.ViewManager);
                        using (var view = new EdycjaAnalizyView(viewContext))
                        {
                            // A new analysis, not protected yet, handed to the view and its presenter as Init hands it (Init
                            // itself goes on to the query and definition editors, which this view's designer does not create).
                            const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
                            typeof(EdycjaAnalizyView).GetField("analysis", field).SetValue(view, analysis);
                            var presenter = (EdycjaAnalizyPresenter)typeof(EdycjaAnalizyView).GetField("presenter", field).GetValue(view);
                            presenter.Init(analysis, new Dictionary<string, DynamicVariable>(), new List<object>(), null);
                            // The user, once the dialog is up: a password, then Save (which closes it).
                            user.Tick += (s, e) =>
                            {
                                var dialog = Application.OpenForms.OfType<ZabezpieczenieEdycjiAnalizyView>().FirstOrDefault(f => f.Visible);
                                if (dialog == null)
                                    return;
                                user.Stop();
                                dialogSeen = true;
                                dialog.Haslo = "tajne";
                                // Mono closes a modal form the moment its DialogResult is set, inside OpEditForm.OnSaved
                                // before that allows the close (on .NET the close waits until the click is handled), so
                                // the close is allowed here as OnSaved allows it.
                                typeof(OpEditForm).GetField("allowClose", field).SetValue(dialog, true);
                                ((IButtonControl)dialog.Controls.Find("uxSaveButton", true).Single()).PerformClick();
                                if (dialog.Visible)
                                    dialog.Close();
                            };
                            user.Start();
                            // The protect button's click.
                            typeof(EdycjaAnalizyView).GetMethod("OnProtectEditClick", BindingFlags.Instance | BindingFlags.NonPublic)
                                .Invoke(view, new object[] { view, EventArgs.Empty });
                            stored = analysis.Haslo;
                        }
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(2)));
            Assert.Null(error);
            Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
            Assert.True(dialogSeen);
            Assert.False(string.IsNullOrEmpty(stored), "the password was not stored");
        }
    }
}
