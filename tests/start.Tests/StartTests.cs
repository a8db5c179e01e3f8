using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Npgsql;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Log;
using Optima.Common.View;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Log;
using Optima.Common.View.WinForms.Login;
using Optima.Common.View.WinForms.Messages;
using Optima.Tests;
using OptimaCommonView.Tests;
using OptimaStart;
using Quartz.Impl;
using Xunit;

namespace Start.Tests
{
    /// <summary>
    /// The start runs once per process (it registers its screens and jobs in process-wide registries): one run serves
    /// every test, each a step of the run.
    /// </summary>
    public class StartTests : IClassFixture<StartTests.StartRun>
    {
        private readonly StartRun run;

        public StartTests(StartRun run)
        {
            this.run = run;
        }

        /// <summary>
        /// The start runs the program's own start sequence (ApplicationInitializer.Initialize) to the main
        /// window, which opens the login view; the test closes the login view once it is up.
        /// </summary>
        [Fact]
        public void Start_OpensTheMainWindowAndTheLoginView()
        {
            Assert.NotNull(run.Main);
            Assert.NotNull(run.Login);
            Assert.NotEmpty(run.Login.Controls.Cast<Control>());
        }

        /// <summary>
        /// IOptimaViewCreator.Show(ViewId), by which the native side opens .NET screens, then opens a screen
        /// CommonViewInit registers (the problem description form) through the view manager; the test closes it once it is up.
        /// </summary>
        [Fact]
        public void Show_OpensARegisteredScreenByItsViewId()
        {
            Assert.Null(run.Error(nameof(StartRun.ShowProblemScreen)));
            Assert.NotNull(run.Screen);
        }

        /// <summary>The log and wait screens open over the main window's MDI panel (the start's main window is the MDI parent).</summary>
        [Fact]
        public void Show_OpensTheLogAndWaitScreensInsideTheMainWindow()
        {
            Assert.Null(run.Error(nameof(StartRun.ShowLogAndWait)));
            Assert.Equal(new[] { "LogOverviewView inside", "WaitView inside" }, run.MdiScreens);
        }

        /// <summary>An error message for an exception (ViewManager.ShowMessage) offers the report button, which opens the problem-report screen.</summary>
        [Fact]
        public void ErrorMessageOfAnException_OffersTheReportThatOpensTheProblemReportScreen()
        {
            Assert.Null(run.Error(nameof(StartRun.ShowExceptionAndReport)));
            Assert.True(run.ReportButton);
            Assert.NotNull(run.ReportScreen);
        }

        /// <summary>
        /// Enter on an error message whose FAQ button has the focus (the key as the message loop hands it on, PreProcessMessage)
        /// runs the FAQ button; where no browser starts, the error goes to the program's own handler, and the program goes on.
        /// </summary>
        [Fact]
        public void EnterOnTheMessageFaqButton_DoesNotEndTheProgram()
        {
            Assert.Null(run.Error(nameof(StartRun.PressEnterOnFaq)));
            Assert.Null(run.EnterError);
            Assert.True(run.FaqTookTheKey);
            Assert.True(run.MainAfterEnter);
        }

        /// <summary>After a login (the main view's OnLoginSuccessful) the background job scheduler runs, both its pools.</summary>
        [Fact]
        public void LoginSuccessful_StartsTheBackgroundJobScheduler()
        {
            Assert.Null(run.Error(nameof(StartRun.LogIn)));
            Assert.Equal(new[] { true, true }, run.SchedulersStarted);
        }

        /// <summary>
        /// The overview of a log with an info, a warning and an error (LogManager.OpenProgress) opens at errors and
        /// warnings: its tree lists the warning and the error, not the info.
        /// </summary>
        [Fact]
        public void LogOverview_OpensListingTheWarningAndTheError()
        {
            Assert.Null(run.Error(nameof(StartRun.ShowLogOverview)));
            Assert.Equal(new[] { "Brak NIP | Warning", "Zły kod pocztowy | HardError" }, run.OverviewRows);
        }

        /// <summary>The overview's export (LogManager.ExportToFile) writes a line for each event, ending in its description.</summary>
        [Fact]
        public void LogOverviewExport_WritesEachEventsDescription()
        {
            Assert.Null(run.Error(nameof(StartRun.ShowLogOverview)));
            Assert.Equal(new[] { "Wczytano plik", "Brak NIP", "Zły kod pocztowy" }, run.ExportLines.Select(line => line.Substring(line.LastIndexOf('\t') + 1)));
        }

        public class StartRun
        {
            public MainView Main;
            public LoginView Login;
            public OpisProblemuView Screen, ReportScreen;
            public readonly List<string> MdiScreens = new List<string>();
            public bool? ReportButton;
            public Exception EnterError;
            public bool FaqTookTheKey, MainAfterEnter;
            public bool[] SchedulersStarted;
            public List<string> OverviewRows;
            public string[] ExportLines;
            private readonly Dictionary<string, Exception> errors = new Dictionary<string, Exception>();
            // The running step's own look at the open windows, before the messages are closed (true: it acted).
            private Func<bool> watch;

            public Exception Error(string step) => errors.TryGetValue(step, out Exception error) ? error : null;

            public StartRun()
            {
                var steps = new Queue<Action>(new Action[] { ShowProblemScreen, ShowLogAndWait, ShowExceptionAndReport, PressEnterOnFaq, ShowLogOverview, LogIn });
                bool busy = false;
                RunStart(() =>
                {
                    Main = Main ?? Application.OpenForms.OfType<MainView>().FirstOrDefault();
                    var login = Application.OpenForms.OfType<LoginView>().FirstOrDefault();
                    Login = Login ?? login;
                    if (login != null)
                    {
                        if (login.Visible)
                            login.Close();
                        return false;
                    }
                    if (Login == null || Main == null || busy)
                        return false;
                    if (steps.Count == 0)
                        return true;
                    Action step = steps.Dequeue();
                    busy = true;
                    Main.BeginInvoke((Action)(() =>
                    {
                        try { step(); }
                        catch (Exception ex) { errors[step.Method.Name] = ex; }
                        watch = null;
                        busy = false;
                    }));
                    return false;
                }, () => watch?.Invoke() == true);
            }

            /// <summary>IOptimaViewCreator.Show(ViewId) of a screen CommonViewInit registers (the problem description form).</summary>
            public void ShowProblemScreen()
            {
                watch = () => CloseUp(ref Screen);
                ((IOptimaViewCreator)Main).Show((int)ViewId.OpisProblemuView);
            }

            public void ShowLogAndWait()
            {
                watch = () =>
                {
                    Form screen = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && (f is LogView || f is WaitView));
                    if (screen == null)
                        return false;
                    var centre = new System.Drawing.Point(screen.Left + screen.Width / 2, screen.Top + screen.Height / 2);
                    bool inside = Main.MdiPanel?.RectangleToScreen(Main.MdiPanel.ClientRectangle).Contains(centre) == true;
                    MdiScreens.Add(screen.GetType().Name + (inside ? " inside" : " outside"));
                    screen.Close();
                    return true;
                };
                ((IOptimaViewCreator)Main).Show((int)ViewId.LogOverviewView);
                ((IOptimaViewCreator)Main).Show((int)ViewId.WaitForOperacja);
            }

            public void ShowExceptionAndReport()
            {
                bool clicked = false;
                watch = () =>
                {
                    if (CloseUp(ref ReportScreen))
                        return true;
                    MessageView message = Application.OpenForms.OfType<MessageView>().FirstOrDefault(f => f.Visible);
                    if (message == null || clicked)
                        return false;
                    clicked = true;
                    Control report = message.Controls["uxSendMailButton"];
                    ReportButton = report.Visible;
                    // Clicked from the message loop (the click opens a modal screen, which a timer tick must not hold).
                    if (report.Visible)
                        message.BeginInvoke((Action)(() => ((IButtonControl)report).PerformClick()));
                    return true;
                };
                Main.Context.ViewManager.ShowMessage(new InvalidOperationException("Błąd próbny"));
            }

            public void PressEnterOnFaq()
            {
                MessageView keyed = null;
                bool returned = false;
                watch = () =>
                {
                    List<MessageView> open = Application.OpenForms.OfType<MessageView>().Where(f => f.Visible).ToList();
                    if (keyed == null)
                    {
                        keyed = open.FirstOrDefault();
                        if (keyed == null)
                            return false;
                        Control faq = keyed.Controls["uxFaqButton"];
                        faq.Focus();
                        keyed.BeginInvoke((Action)(() =>
                        {
                            Message key = Message.Create(faq.Handle, 0x100 /* WM_KEYDOWN */, (IntPtr)Keys.Enter, IntPtr.Zero);
                            try { faq.PreProcessMessage(ref key); }
                            catch (Exception ex) { EnterError = ex; }
                            // The OK button would have answered the message; the FAQ button leaves it open.
                            FaqTookTheKey = keyed.DialogResult == DialogResult.None;
                            returned = true;
                        }));
                        return true;
                    }
                    if (returned)
                        return false;
                    // The handler's message (no browser) while the key is still being handled: closed as the user does.
                    foreach (MessageView message in open.Where(m => m != keyed))
                    {
                        Console.WriteLine("start message: " + string.Join(" | ", TestMessageCloser.Texts(message)));
                        message.Close();
                    }
                    return true;
                };
                Main.Context.ViewManager.ShowMessage(new InvalidOperationException("Błąd próbny"));
                MainAfterEnter = !Main.IsDisposed && Main.Visible;
            }

            public void ShowLogOverview()
            {
                ILogManager logs = OptimaContext.Instance.LogManager;
                ILog log = logs.Start("Import kontrahentów");
                log.Advise(l =>
                {
                    l.Append(EventType.Information, "Wczytano plik");
                    l.Append(EventType.Warning, "Brak NIP");
                    l.Append(EventType.Error, "Zły kod pocztowy");
                });
                watch = () =>
                {
                    LogOverviewView overview = Application.OpenForms.OfType<LogOverviewView>().FirstOrDefault(f => f.Visible);
                    if (overview == null)
                        return false;
                    TreeView shown = overview.Controls.Find("uxBrowseQueue", true).Single().Controls.OfType<TreeView>().Single();
                    OverviewRows = shown.Nodes.Cast<TreeNode>().Select(node => node.Text).ToList();
                    string file = Path.GetTempFileName();
                    logs.ExportToFile(overview.Log, file);
                    ExportLines = File.ReadAllLines(file);
                    File.Delete(file);
                    overview.Close();
                    return true;
                };
                logs.OpenProgress(log, Main);
            }

            public void LogIn()
            {
                Main.OnLoginSuccessful();
                SchedulersStarted = new[] { "Main", "System" }
                    .Select(pool => SchedulerRepository.Instance.Lookup("OptimaBackgroundJobScheduler-" + pool).Result?.IsStarted == true).ToArray();
            }

            private static bool CloseUp<T>(ref T seen) where T : Form
            {
                T up = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (up == null)
                    return false;
                seen = up;
                up.Close();
                return true;
            }
        }

        /// <summary>
        /// Runs the start (StartInitializer.Initialize) on an STA thread; every 200 ms <paramref name="watch"/> looks first,
        /// else the messages that are up are closed (as the user does), else <paramref name="tick"/> runs, and its true
        /// (or two minutes) ends the application.
        /// The login reads the configuration database of 013's tests through Login\KonfigConnectStr (README
        /// "Settings": NETPGSQL form, the OS user's role, password from PGPASSFILE); all of it is put back afterwards.
        /// </summary>
        private static void RunStart(Func<bool> tick, Func<bool> watch)
        {
            var db = ConfigDatabase.Connection;
            string user = Environment.UserName, password = "optima_start_tests";
            string loginKey = Path.Combine(new RegistryHelper().ApplicationRegistrySubPath, "Login");
            string passFile = Path.GetTempFileName(), oldPassFile = Environment.GetEnvironmentVariable("PGPASSFILE");
            object setting, oldPassword;
            bool roleExisted;
            using (var admin = new NpgsqlConnection(ConfigDatabase.AdminConnectionString))
            {
                admin.Open();
                oldPassword = Scalar(admin, "SELECT COALESCE(rolpassword, '') FROM pg_authid WHERE rolname = @user", user);
                roleExisted = oldPassword != null;
                Execute(admin, $"{(roleExisted ? "ALTER" : "CREATE")} ROLE \"{user}\" LOGIN PASSWORD '{password}'");
            }
            using (var konfig = new NpgsqlConnection(db.ConnectionString))
            {
                konfig.Open();
                Execute(konfig, $"GRANT ALL ON SCHEMA cdn TO \"{user}\"; GRANT ALL ON ALL TABLES IN SCHEMA cdn TO \"{user}\"; GRANT ALL ON ALL SEQUENCES IN SCHEMA cdn TO \"{user}\"");
            }
            File.WriteAllText(passFile, $"{db.Host}:{db.Port}:*:{user}:{password}\n");
            Environment.SetEnvironmentVariable("PGPASSFILE", passFile);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(loginKey))
            {
                setting = key.GetValue("KonfigConnectStr");
                key.SetValue("KonfigConnectStr", $"NETPGSQL:{db.Database},{db.Host},NT=0");
            }
            try
            {
                Exception error = null;
                var thread = new Thread(() =>
                {
                    try
                    {
                        var started = DateTime.Now;
                        // The login's load shows one message (with no licence key the plan is neither perpetual nor
                        // subscription, which 010's ModuleCollection.GetLicensePlanModules refuses): it is answered
                        // as the user does.
                        var timer = new System.Windows.Forms.Timer { Interval = 200 };
                        timer.Tick += (s, e) =>
                        {
                            if (watch())
                                return;
                            List<MessageView> messages = Application.OpenForms.OfType<MessageView>().Where(f => f.Visible).ToList();
                            foreach (MessageView message in messages)
                            {
                                Console.WriteLine("start message: " + string.Join(" | ", TestMessageCloser.Texts(message)));
                                message.Close();
                            }
                            if (messages.Count == 0 && (tick() || DateTime.Now - started > TimeSpan.FromSeconds(120)))
                            {
                                timer.Stop();
                                Application.Exit();
                            }
                        };
                        timer.Start();
                        new StartInitializer().Initialize(new string[0]);
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();

                Assert.True(thread.Join(TimeSpan.FromMinutes(3)), "the start did not end");
                Assert.Null(error);
            }
            finally
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(loginKey, true))
                {
                    if (setting == null)
                        key?.DeleteValue("KonfigConnectStr", false);
                    else
                        key?.SetValue("KonfigConnectStr", setting);
                }
                Environment.SetEnvironmentVariable("PGPASSFILE", oldPassFile);
                File.Delete(passFile);
                using (var konfig = new NpgsqlConnection(db.ConnectionString))
                {
                    konfig.Open();
                    Execute(konfig, $"DROP OWNED BY \"{user}\"");
                }
                using (var admin = new NpgsqlConnection(ConfigDatabase.AdminConnectionString))
                {
                    admin.Open();
                    Execute(admin, roleExisted
                        ? $"ALTER ROLE \"{user}\" PASSWORD {((string)oldPassword == "" ? "NULL" : "'" + oldPassword + "'")}"
                        : $"DROP ROLE \"{user}\"");
                }
            }
        }

        private static object Scalar(NpgsqlConnection connection, string sql, string user)
        {
            using (var command = new NpgsqlCommand(sql, connection))
            {
                command.Parameters.AddWithValue("user", user);
                return command.ExecuteScalar();
            }
        }

        private static void Execute(NpgsqlConnection connection, string sql)
        {
            using (var command = new NpgsqlCommand(sql, connection))
                command.ExecuteNonQuery();
        }
    }
}
