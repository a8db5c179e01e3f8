using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using COM2Lookup;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Exceptions;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Messages;
using Optima.Common.Messages;
using Optima.Common.View;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.ViewResources;
using Xunit;

namespace Optima.Tests.ComLookup
{
    /// <summary>COM2LookupClass.ExecuteLookup: how the native side opens a .NET lookup list.</summary>
    [Collection("OptimaAccess sign-in")]
    public class COM2LookupClassTests
    {
        private class RootForm : Form, IRootView
        {
            public event EventHandler Initialized;
            public event CancelEventHandler ViewClosing;
            public event EventHandler ViewClosed;
            public event EventHandler SessionEnding;
            public void Initialize() { }
        }

        /// <summary>The message window: records what was shown.</summary>
        private sealed class Messages : IMessageShower
        {
            public readonly List<object> Shown = new List<object>();
            private ViewResult Show(object message) { Shown.Add(message); return ViewResult.OK; }
            public ViewResult ShowMessage(OptimaMessageId messageId) => Show(messageId);
            public ViewResult ShowMessage(OptimaMessageId messageId, string parameter) => Show(messageId);
            public ViewResult ShowMessage(OptimaMessageId messageId, params object[] parameters) => Show(messageId);
            public ViewResult ShowMessage(OptimaMessageId messageId, params MessageParameter[] parameters) => Show(messageId);
            public ViewResult ShowMessage(MessageType type, string message) => Show(message);
            public ViewResult ShowMessage(MessageType type, string message, string title) => Show(message);
            public ViewResult ShowMessage(MessageType type, string message, string title, string reason, string remedy, string advanced) => Show(message);
            public ViewResult ShowMessage(MessageType type, string message, string title, MessageButtons buttons) => Show(message);
            public ViewResult ShowMessage(MessageType type, string message, string title, string reason, string remedy, string advanced, MessageButtons buttons) => Show(message);
            public ViewResult ShowMessage(MessageType type, string message, string title, string reason, string remedy, string advanced, MessageButtons buttons, MessageButtons defaultButton) => Show(message);
            public ViewResult ShowMessage(int errorCode, string forcedMessage) => Show(forcedMessage);
            public ViewResult ShowMessage(int errorCode) => Show(errorCode);
            public ViewResult ShowMessage(System.Runtime.InteropServices.COMException exception) => Show(exception);
            public ViewResult ShowMessage(OptimaMessageException exception) => Show(exception);
            public ViewResult ShowMessage(Exception exception) => Show(exception);
            public ViewResult ShowMessage(OptimaMessage message) => Show(message);
            public ViewResult ShowQuestion(string question, out bool rememberAnswer) { rememberAnswer = false; return Show(question); }
            public ViewResult ShowQuestion(string question, out bool rememberAnswer, string rememberAnswerCheckBoxText) { rememberAnswer = false; return Show(question); }
            public ViewResult ShowQuestion(string question, out bool rememberAnswer, MessageButtons buttons, MessageButtons defaultButton) { rememberAnswer = false; return Show(question); }
            public ViewResult ShowQuestion(string question, out bool rememberAnswer, string rememberAnswerCheckBoxText, MessageButtons buttons, MessageButtons defaultButton) { rememberAnswer = false; return Show(question); }
            public void RedirectMessages(ILog log) { }
            public void RedirectMessages(IProgressEvents progress) { }
        }

        [Fact]
        public void UnknownLookupIsShownToTheUserAndTheComCallerGetsAnEmptyResult()
        {
            var messages = new Messages();
            string result = null;
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    // The lookup name is resolved before any data is read: the program's context needs only its message window.
                    OptimaContext context = OptimaContext.Instance;
                    context.MessageShower = messages;
                    using (var viewContext = new ViewContext())
                    using (var root = new RootForm())
                    {
                        viewContext.ViewManager = new ViewManager(viewContext, root, new ViewTypeRegistry(), new ViewSettingsRepositoryFake(), new AdditionalSettingsRepositoryFake(), context);
                        result = new COM2LookupClass().ExecuteLookup("NIEZNANYLOOKUP", "", "", "", "Ope_Kod");
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(1)));
            Assert.Null(error);
            Assert.Equal(string.Empty, result);
            var shown = Assert.IsType<ArgumentException>(Assert.Single(messages.Shown));
            Assert.Contains("NIEZNANYLOOKUP", shown.Message);
        }
    }
}
