/*
 * Tests LoginPresenter and NowyKluczPresenter against the configuration database with no key
 * server, so every licence check is refused. Context rebuilds the shared OptimaContext singleton
 * and is also used by BazListaPresenterTests. Both classes share one xUnit collection, so they
 * never run in parallel over that singleton. Each login test opens a FakeLoginView through
 * OpenLogin and calls LoginUser. It then checks the view's Calls and the messages the Messages
 * recorder kept.
 */
using System;
using System.Collections.Generic;
using System.Net;
using CDNBase;
using Optima.Base.Abstractions.License;
using Optima.Common;
using Optima.Common.ApiIntegration;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.DataAccess.SqlClient.PgSql;
using Optima.Common.Exceptions;
using Optima.Common.Licensing;
using Optima.Common.Logic;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Messages;
using Optima.Common.Messages;
using Optima.Common.View.Login;
using Optima.Core.Abstractions;
using Xunit;

namespace OptimaCommonView.Tests
{
    /// <summary>
    /// The login window's rules, through LoginPresenter over the configuration database: the key server does not
    /// exist here (the program's Application object answers every key question with a refusal).
    /// </summary>
    [Collection("OptimaAccess sign-in")]
    public class LoginPresenterTests
    {
        /// <summary>The program's core session over the Application object, not logged in yet.</summary>
        private sealed class Core : IOptimaCoreLoginManager
        {
            /// <summary>
            /// The loggedIn argument fixes what IsLoggedIn reports for the whole life of this
            /// session.
            /// </summary>
            public Core(Application application, bool loggedIn) { Application = application; IsLoggedIn = loggedIn; }
            public Application Application { get; }
            public ILogin Login => null;
            public bool IsLoggedIn { get; }
            public bool ApplicationLocked => true;
            public bool Disposed => false;
            public IOptimaConfiguration Configuration => null;
            public LicensePlan CurrentLicensePlan => LicensePlan.Standard;
            public event EventHandler<LicensePlanChangedEventArgs> LicensePlanChanged { add { } remove { } }
            /// <summary>
            /// The only member that reaches the Application: operator, password and company go to
            /// Application.Login, and the modules are ignored.
            /// </summary>
            public void LoginOperator(string operatorName, string password, string company, byte[] modules) => Application.Login(operatorName, password, company);
            public void ChangeCompany(string companyName, byte[] modules) { }
            public void LoginDomain(string companyName, byte[] modules, bool noFirmLogin = false) { }
            public void AuthorizeOperator(string operatorName, string password, byte[] modules) { }
            public void ProvideLogin(ILogin login) { }
            public void Logout() { }
            public void UnlockApplication() { }
            public void LockApplication(int applicationLock) { }
            public void SetConfigDatabaseProperties(string a, string b, string c, string d, bool e) { }
            public void SetCompanyDatabaseProperties(string a, string b, string c, string d, bool e) { }
            public void ApplyLicensePlan(LicensePlan licensePlan) { }
            public void Dispose() { }
        }

        /// <summary>The message window: records what the presenter showed.</summary>
        private sealed class Messages : IMessageShower
        {
            /// <summary>
            /// Holds message ids, texts, error codes or exceptions, depending on which overload was
            /// called, in the order they were shown.
            /// </summary>
            public readonly List<object> Shown = new List<object>();
            /// <summary>
            /// Every overload answers OK, so every question the presenter asks counts as accepted.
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
            /// rememberAnswer is always false, so no answer is ever remembered.
            /// </summary>
            public ViewResult ShowQuestion(string question, out bool rememberAnswer) { rememberAnswer = false; return Show(question); }
            public ViewResult ShowQuestion(string question, out bool rememberAnswer, string rememberAnswerCheckBoxText) { rememberAnswer = false; return Show(question); }
            public ViewResult ShowQuestion(string question, out bool rememberAnswer, MessageButtons buttons, MessageButtons defaultButton) { rememberAnswer = false; return Show(question); }
            public ViewResult ShowQuestion(string question, out bool rememberAnswer, string rememberAnswerCheckBoxText, MessageButtons buttons, MessageButtons defaultButton) { rememberAnswer = false; return Show(question); }
            public void RedirectMessages(ILog log) { }
            public void RedirectMessages(IProgressEvents progress) { }
        }

        /// <summary>
        /// Each test instance has its own recorder, so Shown starts empty in every test.
        /// </summary>
        private readonly Messages messages = new Messages();

        /// <summary>The program's context as the start builds it before the login window: the Application over the
        /// configuration database, the data context, the licence manager and an empty login.</summary>
        /// <param name="loggedIn">An operator is already in (the screens after the login window): the core session says so.</param>
        internal static OptimaContext Context(IMessageShower messages, bool loggedIn = false)
        {
            // ConfigDatabase.Connection supplies host, port, database and credentials to both the
            // Application's connection string and the data context.
            var db = ConfigDatabase.Connection;
            var application = new ApplicationClass
            {
                KonfigConnectStr = $"Provider=Npgsql;Host={db.Host};Port={db.Port};Database={db.Database};Username={db.Username};Password={db.Password}"
            };
            var access = new OptimaAccess();
            // The core session built here decides what the context reports as signed in.
            access.CreateApplicationObject(new Core(application, loggedIn));

            // Instance is shared, so each call replaces the access object, login data, data
            // context, licence manager and message shower set by earlier calls.
            var context = OptimaContext.Instance;
            context.OptimaAccess = access;
            context.LoginData = new LoginData(context);
            // NetworkCredential turns the plain password into the SecureString that OpDbCredential
            // takes.
            var credential = new OpDbCredential(db.Username, new NetworkCredential(string.Empty, db.Password).SecurePassword);
            // The database and host are written into the program's own connection string form, and
            // its SqlConnectionString feeds the data context.
            var connectionString = new CalrebexConnectionString($"NETPGSQL:{db.Database},{db.Host},NT=0").SqlConnectionString;
            context.Data = new PgSqlDataContext(access, new OpDbSecureConnectionInfo(connectionString, credential)) { CommandTimeout = 30 };
            var procedures = new ProcedureInfoManager();
            // Both the licence registry and the licence manager take the same
            // ProcedureInfoManager, and the loader is given a callback that always returns false.
            context.LicenseManager = new LicenseManager(new LicenseRegistry(procedures.GetProcedures()), new LicenseLoader(access, () => false), procedures, access);
            context.MessageShower = messages;
            return context;
        }

        private LoginPresenter OpenLogin(FakeLoginView view)
        {
            // Context is set up before the presenter is created, and before Open raises the view's
            // events.
            Context(messages);
            var presenter = new LoginPresenter(view);
            // Opening after the presenter exists lets it handle Initialized and Load.
            view.Open();
            return presenter;
        }

        [Fact]
        public void EmptyOperatorIsRefused()
        {
            var view = new FakeLoginView { SelectedCompanyName = "Firma Demo" };
            var presenter = OpenLogin(view);

            // With an empty operator name the presenter asks for the operator and does not sign
            // in.
            presenter.LoginUser(string.Empty, string.Empty, "Firma Demo", new ModuleCollection(new[] { Module.Faktury }));

            Assert.Contains(nameof(FakeLoginView.AskForOperator), view.Calls);
            Assert.DoesNotContain(nameof(FakeLoginView.OnLoginSuccessful), view.Calls);
        }

        [Fact]
        public void LoginWithoutLicenceKeyIsRefused()
        {
            var view = new FakeLoginView { SelectedOperatorName = "ADMIN", SelectedCompanyName = "Firma Demo" };
            var presenter = OpenLogin(view);

            // ADMIN exists, but no key server answers, so the refusal must show both in
            // OnLoginFailed and in at least one shown message.
            presenter.LoginUser("ADMIN", string.Empty, "Firma Demo", new ModuleCollection(new[] { Module.Faktury }));

            Assert.Contains(nameof(FakeLoginView.OnLoginFailed), view.Calls);
            Assert.DoesNotContain(nameof(FakeLoginView.OnLoginSuccessful), view.Calls);
            Assert.NotEmpty(messages.Shown);
        }

        [Fact]
        public void LicenceRefusalMessageReachesTheView()
        {
            // Adds a second operator only when it is missing, so repeated runs keep a single row.
            using (var db = new Npgsql.NpgsqlConnection(ConfigDatabase.Connection.ConnectionString))
            using (var insert = new Npgsql.NpgsqlCommand("INSERT INTO CDN.Operatorzy (Ope_Kod, Ope_Nazwisko) SELECT 'KASIA', 'Kasia' WHERE NOT EXISTS (SELECT 1 FROM CDN.Operatorzy WHERE Ope_Kod = 'KASIA')", db))
            {
                db.Open();
                // The connection is opened before ExecuteNonQuery; the command was built over it
                // while it was still closed.
                insert.ExecuteNonQuery();
            }
            var view = new FakeLoginView { SelectedOperatorName = "KASIA", SelectedCompanyName = "Firma Demo" };
            var presenter = OpenLogin(view);

            presenter.LoginUser("KASIA", string.Empty, "Firma Demo", new ModuleCollection(new[] { Module.Faktury }));

            // The message window's text, as the program's message catalogue builds it for the refusal shown.
            var refusal = Assert.IsType<OptimaMessageException>(Assert.Single(messages.Shown));
            // ResumeLogin is the ProcedureId that FakeLoginView reports; the text built from the
            // refusal must name it.
            string text = new OptimaMessageManager().GetMessage(refusal).MessageText;
            Assert.Equal(OptimaMessageId.Blad_klucza_sprzetowego_brak_Licencji, refusal.MessageId);
            Assert.Contains("ResumeLogin", text);
            Assert.Contains(nameof(FakeLoginView.OnLoginFailed), view.Calls);
        }

        /// <summary>The login's new-key window: a bare view (the presenter asks nothing of it).</summary>
        private sealed class KeyView : INowyKluczView
        {
            /// <summary>
            /// Events with empty accessors: NowyKluczPresenter gets nothing from this view.
            /// </summary>
            public event EventHandler Initialized { add { } remove { } }
            public event EventHandler Load { add { } remove { } }
            public event System.ComponentModel.CancelEventHandler ViewClosing { add { } remove { } }
            public event EventHandler ViewClosed { add { } remove { } }
            public event EventHandler Disposed { add { } remove { } }
            public bool Visible => true;
            public void Close() { }
            public void Dispose() { }
        }

        [Fact]
        public void NewLicenceKeyIsNotAdded()
        {
            Context(messages);
            var presenter = new NowyKluczPresenter(new KeyView());

            // Without a key server, AddNewKey must return false.
            Assert.False(presenter.AddNewKey("localhost", "1234567", "CLIENT", "0000"));
        }
    }
}
