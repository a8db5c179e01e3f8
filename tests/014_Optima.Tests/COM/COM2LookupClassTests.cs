/*
 * Drives COM2LookupClass.ExecuteLookup the way a native caller would, each time on a fresh STA
 * thread, since WinForms forms and COM calls expect a single-threaded apartment. Before the call,
 * each test sets up the OptimaContext's message window and a ViewManager built over a ViewContext
 * and a RootForm. The first test ends at the lookup name. The second registers the common screens
 * and lookups, inserts an operator row into the configuration database, and uses a WinForms timer
 * on the same thread to act as the user who picks that row. Exceptions on the worker thread are
 * captured and asserted on the test thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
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
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using Npgsql;
using Optima.Common.DataAccess;
using OptimaCommonView.Tests;
using Priteno.Common.View.WinForms.Messages;
using Xunit;

namespace Optima.Tests.ComLookup
{
    /// <summary>COM2LookupClass.ExecuteLookup: how the native side opens a .NET lookup list.</summary>
    [Collection("OptimaAccess sign-in")]
    public class COM2LookupClassTests
    {
        /// <summary>
        /// Minimal root window for the ViewManager: it satisfies IRootView, its events are never
        /// raised here and Initialize does nothing.
        /// </summary>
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
            /// <summary>
            /// Every message in call order; the first test expects exactly one entry.
            /// </summary>
            public readonly List<object> Shown = new List<object>();
            /// <summary>
            /// Common sink for all overloads: it records the object and answers OK, so no dialog
            /// ever blocks the thread. Overloads with an id record the id, those with text record
            /// the text, and the exception overloads record the exception itself.
            /// </summary>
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
            /// <summary>
            /// Questions never tick the remember-answer box and are answered like any message.
            /// </summary>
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
            // Results cross back from the worker thread through these captured locals, and the
            // Join below makes their writes visible to the test thread.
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
                        // An empty ViewTypeRegistry is enough here, since the test expects the
                        // call to end at the unknown name.
                        viewContext.ViewManager = new ViewManager(viewContext, root, new ViewTypeRegistry(), new ViewSettingsRepositoryFake(), new AdditionalSettingsRepositoryFake(), context);
                        // An unknown name must not throw out to the COM caller: the test expects
                        // an empty string back, with the ArgumentException shown in the message
                        // window instead.
                        result = new COM2LookupClass().ExecuteLookup("NIEZNANYLOOKUP", "", "", "", "Ope_Kod");
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            // The apartment state has to be set before Start, because it cannot be changed once
            // the thread runs.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // The bounded Join turns a hang, such as a window left open, into a failed assertion
            // rather than a stalled run.
            Assert.True(thread.Join(TimeSpan.FromMinutes(1)));
            Assert.Null(error);
            Assert.Equal(string.Empty, result);
            // Assert.Single fails on zero or several messages and returns the one element, which
            // IsType then checks and casts.
            var shown = Assert.IsType<ArgumentException>(Assert.Single(messages.Shown));
            Assert.Contains("NIEZNANYLOOKUP", shown.Message);
        }

        /// <summary>
        /// The operator lookup as the native side calls it, over the configuration database of 013's tests, with the screens
        /// and lookups CommonViewInit registers, under Xvfb: the user picks an operator.
        /// </summary>
        [Fact]
        public void OperatorLookupOpensTheOperatorListInLookupModeAndThePickReachesItsCodeRead()
        {
            // NOT EXISTS keeps reruns against the same database from adding the row twice, and the
            // connection is closed before the UI thread starts.
            using (var db = new NpgsqlConnection(ConfigDatabase.Connection.ConnectionString))
            using (var insert = new NpgsqlCommand("INSERT INTO CDN.Operatorzy (Ope_Kod, Ope_Nazwisko) SELECT 'KASIA', 'Kasia' WHERE NOT EXISTS (SELECT 1 FROM CDN.Operatorzy WHERE Ope_Kod = 'KASIA')", db))
            {
                db.Open();
                insert.ExecuteNonQuery();
            }
            var messages = new List<string>();
            string result = null, list = null;
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    // xUnit runs the tests of one collection one at a time, so the sign-in state
                    // this context uses is not touched by parallel tests of that collection.
                    OptimaContext context = LoginPresenterTests.Context(null);
                    var registry = new ViewTypeRegistry();
                    // Views go into this test's registry and call members into
                    // CallRegistry.Instance. List data providers take their context from the
                    // static ListDataProviderBase.Context. The lookup below relies on these to
                    // reach the operator list and its data.
                    new CommonViewInit().RegisterViews(registry);
                    new CommonViewInit().RegisterCallMembers(CallRegistry.Instance);
                    ListDataProviderBase.Context = context;
                    using (var viewContext = new ViewContext())
                    using (var root = new RootForm())
                    using (var user = new System.Windows.Forms.Timer { Interval = 200 })
                    using (new TestMessageCloser(messages.Add))
                    {
                        viewContext.ViewManager = new ViewManager(viewContext, root, registry, new ViewSettingsRepositoryFake(), new AdditionalSettingsRepositoryFake(), context);
                        // Here the MessageShower tied to the ViewManager is used, not the
                        // recording one of the first test.
                        context.MessageShower = new MessageShower(viewContext.ViewManager);
                        context.MainThreadInvoker = new ControlThreadInvoker(root);
                        // The main window the lookup opens over is up, as in the program.
                        root.Show();
                        // The user, once the list is up: KASIA's row, then Select.
                        user.Tick += (s, e) =>
                        {
                            // Looks for a visible ILookupListView among the open forms. Until one
                            // appears the tick returns and the timer keeps polling.
                            Form shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f is ILookupListView);
                            if (shown == null)
                                return;
                            // The timer is stopped first, so no later tick can run the pick a
                            // second time.
                            user.Stop();
                            // Records the form's type name, adding " in lookup mode" when
                            // LookupMode is set, for the assertion below.
                            list = shown.GetType().Name + (((ILookupListView)shown).LookupMode ? " in lookup mode" : "");
                            // Find with searchAllChildren true searches the form's whole control
                            // tree for uxList, and Single fails if the name is missing or
                            // repeated.
                            var rows = (ColumnView)((GridControl)shown.Controls.Find("uxList", true).Single()).MainView;
                            // Scans data rows 0 to DataRowCount-1 for the one whose Ope_Kod is the
                            // inserted code and focuses it. Single fails if that row is missing or
                            // appears twice.
                            rows.FocusedRowHandle = Enumerable.Range(0, rows.DataRowCount).Single(row => (string)rows.GetRowCellValue(row, "Ope_Kod") == "KASIA");
                            ((IButtonControl)shown.Controls.Find("uxSelectButton", true).Single()).PerformClick();
                        };
                        user.Start();
                        // The timer above does its work while this call is still running.
                        result = new COM2LookupClass().ExecuteLookup("CALLLOOKUPOPELISTA", "", "", "", "Ope_Kod");
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "the lookup did not end");
            Assert.Null(error);
            Assert.Equal("OpeListaLoginView in lookup mode", list);
            // The pick reaches the lookup's code read (CallLookupList.ID2Code), whose given T-SQL (IF EXISTS ...) PostgreSQL refuses.
            Assert.True(messages.Any(message => message.Contains("42601: syntax error at or near \"IF\"")), string.Join(Environment.NewLine, messages));
            // With the code read ending in that error, the COM caller gets an empty string.
            Assert.Equal("", result);
        }
    }
}
