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
    /// the analysis's password. The editor of an analysis insert uses the same dialog.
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

        private const BindingFlags Field = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>
        /// On an STA thread: the editor that open makes, its protect button's click (the handler named protect), and the
        /// user, once the edit-protection dialog is up: the password, then Save (which closes it).
        /// </summary>
        internal static void SavePasswordInProtectionDialog(Func<ViewContext, Form> open, string protect, string password)
        {
            SaveInModalDialog<ZabezpieczenieEdycjiAnalizyView>(open, view => view.GetType().GetMethod(protect, Field).Invoke(view, new object[] { view, EventArgs.Empty }), dialog =>
            {
                dialog.Haslo = password;
                // Mono closes a modal form the moment its DialogResult is set, inside OpEditForm.OnSaved before that
                // allows the close (on .NET the close waits until the click is handled), so the close is allowed here as
                // OnSaved allows it.
                typeof(OpEditForm).GetField("allowClose", Field).SetValue(dialog, true);
            });
        }

        /// <summary>
        /// On an STA thread, over the program's context as the start's LoginService prepares it: what open makes, the
        /// user's action on it (act), and the user, once the modal dialog TDialog is up: what fill enters, then Save
        /// (which closes it).
        /// </summary>
        internal static void SaveInModalDialog<TDialog>(Func<ViewContext, IDisposable> open, Action<IDisposable> act, Action<TDialog> fill) where TDialog : Form
        {
            var messages = new List<string>();
            bool dialogSeen = false;
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    OptimaContext context = LoginPresenterTests.Context(null);
                    // As the start's LoginService prepares the access (its password manager encodes the password) and
                    // sets the version.
                    context.OptimaAccess.InitApplicationWithoutLocking(context.OptimaAccess.OptimaCoreLoginManager);
                    context.Version = VersionFactory.GetAssemblyFileVersion();
                    using (var viewContext = new ViewContext())
                    using (var root = new RootForm())
                    using (var closer = new TestMessageCloser(messages.Add))
                    using (var user = new System.Windows.Forms.Timer { Interval = 200 })
                    {
                        viewContext.ViewManager = new ViewManager(viewContext, root, new ViewTypeRegistry(), new ViewSettingsRepositoryFake(), new AdditionalSettingsRepositoryFake(), context);
                        context.MessageShower = new MessageShower(viewContext.ViewManager);
                        using (IDisposable view = open(viewContext))
                        {
                            user.Tick += (s, e) =>
                            {
                                var dialog = Application.OpenForms.OfType<TDialog>().FirstOrDefault(f => f.Visible);
                                if (dialog == null)
                                    return;
                                user.Stop();
                                dialogSeen = true;
                                fill(dialog);
                                ((IButtonControl)dialog.Controls.Find("uxSaveButton", true).Single()).PerformClick();
                                if (dialog.Visible)
                                    dialog.Close();
                            };
                            user.Start();
                            act(view);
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
        }

        [Fact]
        public void PasswordSavedInTheProtectionDialogIsStored()
        {
            // A new analysis, not protected yet.
            var analysis = new Analiza(false, 0, null);
            SavePasswordInProtectionDialog(viewContext =>
            {
                var view = new EdycjaAnalizyView(viewContext);
                view.Init(analysis, new Dictionary<string, DynamicVariable>(), new List<object>(), -1, -1, -1, null);
                return view;
            }, "OnProtectEditClick", "tajne");

            Assert.False(string.IsNullOrEmpty(analysis.Haslo), "the password was not stored");
        }

        [Fact]
        public void InitOpensTheEditorAndTheQueryTypedGoesToTheAnalysis()
        {
            // As the configuration's presenter opens the editor on a new analysis; showing it loads its data (ladujDane).
            var analysis = new Analiza(false, 0, null);
            var repository = new Moq.Mock<IRepozytoriumAnaliz>().Object;
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    OptimaContext context = LoginPresenterTests.Context(null);
                    using (var viewContext = new ViewContext())
                    using (var root = new RootForm())
                    {
                        viewContext.ViewManager = new ViewManager(viewContext, root, new ViewTypeRegistry(), new ViewSettingsRepositoryFake(), new AdditionalSettingsRepositoryFake(), context);
                        using (var view = new EdycjaAnalizyView(viewContext))
                        {
                            view.Init(analysis, new Dictionary<string, DynamicVariable>(), new List<object>(), -1, -1, -1, repository);
                            view.Show();
                            Application.DoEvents();
                            view.Controls.Find("uxZapytanie", true).Single().Text = "SELECT 1";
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
            Assert.Equal("SELECT 1", analysis.Zapytanie);
        }

        [Fact]
        public void InsertPasswordSavedInTheProtectionDialogIsStored()
        {
            // A new analysis insert, not protected yet.
            var insert = new WstawkaAnalizy(false, 0, null);
            SavePasswordInProtectionDialog(viewContext =>
            {
                var view = new EdycjaWstawkiAnalizyView(viewContext);
                view.Init(insert, new Dictionary<string, DynamicVariable>(), new List<object>());
                return view;
            }, "uxZabezpieczenie_Click", "tajne");

            Assert.Equal("tajne", insert.Haslo);
        }
    }
}
