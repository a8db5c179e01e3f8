using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Npgsql;
using Optima.Common.Helpers;
using Optima.Common.View;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Login;
using Optima.Common.View.WinForms.Messages;
using Optima.Tests;
using OptimaCommonView.Tests;
using OptimaStart;
using Xunit;

namespace Start.Tests
{
    /// <summary>
    /// The start runs once per process (it registers its screens and jobs in process-wide registries): one run serves
    /// both tests.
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
            Assert.Null(run.ShowError);
            Assert.NotNull(run.Screen);
        }

        public class StartRun
        {
            public MainView Main;
            public LoginView Login;
            public OpisProblemuView Screen;
            public Exception ShowError;

            public StartRun()
            {
                bool requested = false, returned = false;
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
                    if (Login != null && Main != null && !requested)
                    {
                        requested = true;
                        Main.BeginInvoke((Action)(() =>
                        {
                            try { ((IOptimaViewCreator)Main).Show((int)ViewId.OpisProblemuView); }
                            catch (Exception ex) { ShowError = ex; }
                            returned = true;
                        }));
                    }
                    Screen = Screen ?? Application.OpenForms.OfType<OpisProblemuView>().FirstOrDefault(f => f.Visible);
                    if (Screen != null && Screen.Visible)
                        Screen.Close();
                    return returned;
                });
            }
        }

        /// <summary>
        /// Runs the start (StartInitializer.Initialize) on an STA thread; every 200 ms the messages that are up are closed
        /// (as the user does), else <paramref name="tick"/> runs, and its true (or a minute) ends the application.
        /// The login reads the configuration database of 013's tests through Login\KonfigConnectStr (README
        /// "Settings": NETPGSQL form, the OS user's role, password from PGPASSFILE); all of it is put back afterwards.
        /// </summary>
        private static void RunStart(Func<bool> tick)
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
                        // subscription, which 010's ModuleCollection.GetLicensePlanModules refuses): the closer answers it
                        // as the user does.
                        TestMessageCloser closer = null;
                        closer = new TestMessageCloser(text => Console.WriteLine("start message: " + text), () =>
                        {
                            if (tick() || DateTime.Now - started > TimeSpan.FromSeconds(60))
                            {
                                closer.Stop();
                                Application.Exit();
                            }
                        }, 200);
                        new StartInitializer().Initialize(new string[0]);
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();

                Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "the start did not end");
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
