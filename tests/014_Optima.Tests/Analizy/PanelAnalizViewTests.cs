using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.View;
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
    /// The analyses panel over the program's context on the configuration database of 013's tests: its find button
    /// opens the search parameters dialog modally, and the text the user enters there and saves becomes the panel's
    /// search text.
    /// </summary>
    [Collection("OptimaAccess sign-in")]
    public class PanelAnalizViewTests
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
        public void SearchTextSavedInTheSearchDialogIsKept()
        {
            const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
            var messages = new List<string>();
            bool dialogSeen = false;
            string kept = null;
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    OptimaContext context = LoginPresenterTests.Context(null);
                    // As the start's LoginService prepares the access and sets the version.
                    context.OptimaAccess.InitApplicationWithoutLocking(context.OptimaAccess.OptimaCoreLoginManager);
                    context.Version = VersionFactory.GetAssemblyFileVersion();
                    using (var viewContext = new ViewContext())
                    using (var root = new RootForm())
                    using (var closer = new TestMessageCloser(messages.Add))
                    using (var user = new System.Windows.Forms.Timer { Interval = 200 })
                    {
                        viewContext.ViewManager = new ViewManager(viewContext, root, new ViewTypeRegistry(), new ViewSettingsRepositoryFake(), new AdditionalSettingsRepositoryFake(), context);
                        context.MessageShower = new MessageShower(viewContext.ViewManager);
                        using (var view = new PanelAnalizView(viewContext))
                        {
                            // The user, once the dialog is up: a search text, then Save (which closes it).
                            user.Tick += (s, e) =>
                            {
                                var dialog = Application.OpenForms.OfType<ParametrySzukaniaAnalizView>().FirstOrDefault(f => f.Visible);
                                if (dialog == null)
                                    return;
                                user.Stop();
                                dialogSeen = true;
                                dialog.Tekst = "Sprzedaz";
                                ((IButtonControl)dialog.Controls.Find("uxSaveButton", true).Single()).PerformClick();
                                if (dialog.Visible)
                                    dialog.Close();
                            };
                            user.Start();
                            // The find button's click.
                            typeof(PanelAnalizView).GetMethod("uxZnajdz_Click", field).Invoke(view, new object[] { view, EventArgs.Empty });
                            kept = (string)typeof(PanelAnalizView).GetField("_tekst_wyszukanie", field).GetValue(view);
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
            Assert.Equal("Sprzedaz", kept);
        }
    }
}
