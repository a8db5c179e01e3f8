/*
 * Opens the KSeF certificate password dialog through a ViewManager on its own STA thread, with a
 * signed-in context, a view registry and a closer for any message it shows, then reads
 * UseFakeValue once the dialog has loaded and again after text is put into uxPassword. The helper
 * is run twice, setting the flag either before Show or inside the Load handler. The result, any
 * exception and any message text are carried back from the worker thread and checked on the test
 * thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Optima.Common.Logic;
using Optima.Common.View;
using Optima.Common.View.KSeF;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.KSeF;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.ViewResources;
using Priteno.Common.View.WinForms.Messages;
using OptimaCommonView.Tests;
using Xunit;

namespace Optima.Tests.WinForms.KSeF
{
    /// <summary>
    /// The certificate password dialog, made by the ViewManager as the KSeF configuration makes it, keeps the
    /// stored-password placeholder set before it shows (by its caller or in a load handler) until the password is edited.
    /// </summary>
    [Collection("OptimaAccess sign-in")]
    public class KSeFCerificatePasswordViewTests
    {
        /// <summary>
        /// A bare root window, so that the ViewManager has an IRootView to own its views; its
        /// events are declared but never raised here, and Initialize does nothing.
        /// </summary>
        private class RootForm : Form, IRootView
        {
            public event EventHandler Initialized;
            public event CancelEventHandler ViewClosing;
            public event EventHandler ViewClosed;
            public event EventHandler SessionEnding;
            public void Initialize() { }
        }

        /// <summary>UseFakeValue once the dialog has loaded, and again after the password is typed over.</summary>
        private static bool[] FakeValueAfterLoadAndAfterAnEdit(bool setInLoad)
        {
            bool[] result = null;
            var messages = new List<string>();
            Exception error = null;
            // WinForms controls and their message loop need an STA thread; the lambda writes
            // result and error to locals that are read only after Join.
            var thread = new Thread(() =>
            {
                try
                {
                    // With ThrowException on this thread, an exception in an event handler reaches
                    // the catch below instead of being handled by the WinForms thread-exception
                    // path.
                    Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException, true);
                    OptimaContext context = LoginPresenterTests.Context(null);
                    var registry = new ViewTypeRegistry();
                    // Registrations go between BeginInit and EndInit, so the extra dialog entry
                    // has to be added before EndInit.
                    registry.BeginInit();
                    new CommonViewInit().RegisterViews(registry);
                    // The KSeF configuration's dialog, which CommonViewInit does not list.
                    registry[ViewId.KSeFKSeFCertificatePassword] = () => typeof(KSeFCerificatePasswordView);
                    registry.EndInit();
                    using (var viewContext = new ViewContext())
                    using (var root = new RootForm())
                    using (var closer = new TestMessageCloser(messages.Add))
                    {
                        viewContext.ViewManager = new ViewManager(viewContext, root, registry, new ViewSettingsRepositoryFake(), new AdditionalSettingsRepositoryFake(), context);
                        // The MessageShower is given the finished ViewManager, so a message the
                        // dialog shows goes through it and can be caught by the closer.
                        context.MessageShower = new MessageShower(viewContext.ViewManager);
                        using (var form = (Form)viewContext.ViewManager.CreateView(ViewId.KSeFKSeFCertificatePassword))
                        {
                            var view = (IKSeFCerificatePasswordView)form;
                            // The flag is set either before Show or in Load; both cases must end
                            // with the same pair of values.
                            if (setInLoad)
                                ((IView)form).Load += (sender, e) => view.UseFakeValue = true;
                            else
                                view.UseFakeValue = true;
                            form.Show();
                            // DoEvents processes the messages queued by Show, so Load has run
                            // before the flag is read.
                            Application.DoEvents();
                            bool afterLoad = view.UseFakeValue;
                            // Find searches every child; [0] throws if uxPassword is missing, and
                            // that exception is kept as the error. Setting Text stands for the
                            // user typing over the placeholder.
                            form.Controls.Find("uxPassword", true)[0].Text = "haslo";
                            result = new[] { afterLoad, view.UseFakeValue };
                            form.Close();
                        }
                        // The closer is stopped inside the using block, before it and the root
                        // form are disposed.
                        closer.Stop();
                    }
                }
                catch (Exception e)
                {
                    // The exception is kept for the test thread, because an exception thrown on
                    // the worker would not fail the xUnit test.
                    error = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // The two-minute bound makes a dialog that hangs fail the test instead of blocking it.
            Assert.True(thread.Join(TimeSpan.FromMinutes(2)));
            Assert.Null(error);
            Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
            return result;
        }

        [Fact]
        public void ThePlaceholderStaysUntilThePasswordIsEdited()
        {
            // Expected true then false: the placeholder survives the load and is cleared by the
            // edit.
            Assert.Equal(new[] { true, false }, FakeValueAfterLoadAndAfterAnEdit(false));
            Assert.Equal(new[] { true, false }, FakeValueAfterLoadAndAfterAnEdit(true));
        }
    }
}
