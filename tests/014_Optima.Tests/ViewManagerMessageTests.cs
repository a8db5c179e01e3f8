using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Messages;
using Optima.Common.View;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.ViewResources;
using OptimaCommonView.Tests;
using Xunit;

namespace Optima.Tests.WinFormsViews
{
    /// <summary>The ViewManager's message path: MlLogger learns each message from MessageShowing, raised before the window opens.</summary>
    [Collection("OptimaAccess sign-in")]
    public class ViewManagerMessageTests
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
        public void ShowMessageAnnouncesItsTextBeforeTheMessageWindowOpens()
        {
            var seen = new List<string>();
            int windowsClosed = 0;
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    // The message window reads the program's context (its access object) as it is made.
                    OptimaContext context = LoginPresenterTests.Context(null);
                    using (var viewContext = new ViewContext())
                    using (var root = new RootForm())
                    {
                        var manager = new ViewManager(viewContext, root, new ViewTypeRegistry(), new ViewSettingsRepositoryFake(), new AdditionalSettingsRepositoryFake(), context);
                        viewContext.ViewManager = manager;
                        manager.MessageShowing += (s, e) =>
                            seen.Add(e.MessageId + "|" + e.MessageText + "|" + Application.OpenForms.OfType<MessageView>().Any());
                        // The message window is modal: its own loop runs the closer's timer, which closes it.
                        using (new TestMessageCloser(text => windowsClosed++))
                            manager.ShowMessage(MessageType.Warning, "Brak kursu waluty");
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(1)), "the message window was not closed");
            Assert.Null(error);
            // No message id (a plain text message), the text, and no message window open yet when it is announced.
            Assert.Equal(new[] { "|Brak kursu waluty|False" }, seen);
            Assert.Equal(1, windowsClosed);
        }
    }
}
