/*
 * Controls one Windows service, named at construction: it checks whether the service is installed
 * and running, and it starts, restarts or stops the service or changes its login account. Every
 * public action except the status checks first reads IsAdmin. With the Administrators role, the
 * work goes straight to a WindowsServiceController, which uses WindowsServiceProperties for start
 * mode and account. Without it, RestartServiceWithUACPassingElevation launches a separate runner
 * executable with the "runas" verb and a job type naming the action. When an OptimaContext is
 * passed, long steps run inside context.LogManager.StartOpenWait and notices go through
 * context.MessageShower. A set CIV flag makes StartService, RestartService and the elevated launch
 * return without acting.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Security;
using System.Security.Principal;
using log4net;
using Optima.Common.Enums;
using Optima.Common.Helpers;

namespace Optima.Common.Logic.ExternalApp
{
    /// <summary>
    /// Narzędzia do zarządzania usługą Windows.
    /// </summary>
    [Localizable(false)]
    public class WindowsServiceHelper
    {
        /// <summary>
        /// Name used to look the service up among installed services and passed to the runner; the
        /// description only feeds user-facing texts and the runner credentials.
        /// </summary>
        private readonly string _windowsServiceName;
        private readonly string _windowsServiceDesc;
        private readonly ILog _log = LogManager.GetLogger(typeof(WindowsServiceHelper));

        /// <summary>
        /// Created once by CreateWindowsService and non-null after the constructor, even when no
        /// service has that name; in that case its IsInstalled is false and its actions return
        /// false or do nothing.
        /// </summary>
        private WindowsServiceController _windowsService;

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowsServiceHelper"/> class.
        /// </summary>
        /// <param name="windowsServiceName">Windows Name</param>
        /// <param name="windowsServiceDesc">Windows Description</param>
        public WindowsServiceHelper(string windowsServiceName, string windowsServiceDesc)
        {
            _windowsServiceName = windowsServiceName;
            _windowsServiceDesc = windowsServiceDesc;

            // The lookup among installed services happens here, once, so a service installed after
            // this object is built is not seen by it.
            CreateWindowsService();
        }

        private void CreateWindowsService()
        {
            // Keeps the lookup to a single call; AccountName calls this again and gets the
            // existing controller back.
            if (_windowsService == null)
            {
                _windowsService = new WindowsServiceController(_windowsServiceName);
            }
        }

        /// <summary>
        /// Sprawdza, czy usługa jest zainstalowana.
        /// </summary>
        public bool ServisIsInstalled
        {
            get { return _windowsService != null && _windowsService.IsInstalled; }
        }

        /// <summary>
        /// Sprawdza, czy usługa jest uruchomiona.
        /// </summary>
        public bool ServiceIsRunning
        {
            get
            {
                // An uninstalled service reads as not running, without the log line below.
                if (!ServisIsInstalled)
                {
                    return false;
                }

                var isRunning = _windowsService != null && _windowsService.IsRunning;

                // Writes one info line on every read, so code that polls this property logs each
                // poll.
                _log.Info("Serwis: " + _windowsServiceName + (isRunning ? "" : " nie") + " jest uruchomiony na komputerze: " + Environment.MachineName);

                return isRunning;
            }
        }

        private void StartInternal()
        {
            if (_windowsService != null)
            {
                _windowsService.StartService();
            }
        }

        /// <summary>
        /// Uruchomienie usługi
        /// </summary>
        public void StartService(OptimaContext context = null)
        {
            // A context with the CIV flag set disables starting altogether.
            if (context != null && context.OptimaAccess.CIV) return;
            // Nothing to do when already running; an uninstalled service reads as not running and
            // goes on to the checks below.
            if (ServiceIsRunning)
            {
                return;
            }

            if (_windowsService == null)
            {
                return;
            }

            // With the Administrators role the service is started directly; otherwise the elevated
            // runner is asked to do it.
            if (IsAdmin)
            {
                if (context == null)
                {
                    // Without a context the start mode becomes Automatic before the start, so the
                    // service also comes up at boot; with a context only StartInternal runs, under
                    // a wait dialog, and the start mode is left as it was.
                    _windowsService.SetServiceStartMode(WindowsServiceStartMode.Automatic);
                    StartInternal();
                }
                else
                {
                    context.LogManager.StartOpenWait(string.Format(Properties.Resources.Uruchamianie_usługi_0, _windowsServiceDesc), StartInternal);
                }
            }
            else
            {
                // The runner receives SoaStart; a context, when present, is passed on so the user
                // sees a notice before the elevation prompt.
                RestartServiceWithUACPassingElevation(OptimaJobType.SoaStart, context);
            }
        }

        private void RestartInternal()
        {
            if (_windowsService != null)
            {
                _windowsService.Restart();
            }
        }

        /// <summary>Restart usługi.</summary>
        /// <param name="context">The OptimaContext</param>
        public void RestartService(OptimaContext context = null)
        {
            // Logged before any check, so it appears even when the restart is skipped.
            _log.Info(Properties.Resources.Restart_usługi_ + _windowsServiceName);

            if (context != null && context.OptimaAccess.CIV) return;
            // Only a running service is restarted; a stopped one stays stopped.
            if (!ServiceIsRunning)
            {
                return;
            }

            if (_windowsService == null)
            {
                return;
            }

            if (IsAdmin)
            {
                if (context == null)
                {
                    // Restart stops the service, waits up to 120 seconds for Stopped, then starts
                    // it without waiting for Running.
                    RestartInternal();
                }
                else
                {
                    context.LogManager.StartOpenWait(string.Format(Properties.Resources.Uruchamianie_usługi_0, _windowsServiceDesc), RestartInternal);
                }
            }
            else
            {
                // Without a context the elevated launch and its wait of up to five minutes run on
                // the calling thread; with one they run inside the wait dialog.
                if (context == null)
                {
                    RestartServiceWithUACPassingElevation(OptimaJobType.SoaRestart, context);
                }
                else
                {
                    context.LogManager.StartOpenWait(string.Format(Properties.Resources.Uruchamianie_usługi_0, _windowsServiceDesc), () =>
                    {
                        RestartServiceWithUACPassingElevation(OptimaJobType.SoaRestart, context);
                    });
                }
            }
        }

        /// <summary>
        /// Sprawdza poziom uprawnień: czy użytkownik jest w grupie Administratorzy.
        /// </summary>
        public bool IsAdmin
        {
            get
            {
                // Checks the current process token for the built-in Administrators role; it is
                // read anew on every access and decides, in each public action, between direct
                // control and the elevated runner.
                var id = WindowsIdentity.GetCurrent();
                var principal = new WindowsPrincipal(id);
                var result = principal.IsInRole(WindowsBuiltInRole.Administrator);

                return result;
            }
        }

        /// <summary>
        /// Komunikat, że należy uruchomić jako administrator.
        /// </summary>
        public string RunAsAdministratorMessage
        {
            get
            {
                return Properties.Resources.Nie_można_zrestartować_usługi_Dalnerix_ERP_Serwis_Operacji_AutomatycznychnUżytkownik_nie_należy_do_grupy_Administratorzy_lub_jest_włączona_Kontrola_Konta_Użytkownika_UACnZmiany_zostaną_uwzględnione_po_restarcie_usługi;
            }
        }

        /// <summary>
        /// Gets the Account Name.
        /// </summary>
        public string AccountName
        {
            get
            {
                // Has no effect once the constructor has run, since the controller is already set.
                CreateWindowsService();
                if (_windowsService == null)
                {
                    return string.Empty;
                }
                // Empty when the service is not installed; otherwise the account name read through
                // WMI.
                return _windowsService.AccountName;
            }
        }

        /// <summary>
        /// Zatrzymanie usługi.
        /// </summary>
        /// <returns>Czy zatrzymano usługę?</returns>
        public bool StopService()
        {
            _log.Info(Properties.Resources.Zatrzymanie_usługi_ + _windowsServiceName);
            if (_windowsService == null)
            {
                return false;
            }

            // Returns false for a service that is not running; SetServiceAccountInternal uses this
            // result to decide whether to start the service again.
            if (!_windowsService.IsRunning)
            {
                return false;
            }

            if (IsAdmin)
            {
                // Switches to Manual before stopping so the service stays down after a reboot;
                // StopInternal then waits up to 120 seconds for Stopped.
                _windowsService.SetServiceStartMode(WindowsServiceStartMode.Manual);
                StopInternal();
            }
            else
            {
                // The runner's outcome is not read, so on this path true is returned whenever the
                // service was running before the launch.
                RestartServiceWithUACPassingElevation(OptimaJobType.SoaStop, null);
            }

            return true;
        }

        private void StopInternal()
        {
            _windowsService.StopAndWait();
        }

        /// <summary>
        /// Zatrzymanie usługi i ustawienie w tryb ręczny.
        /// </summary>
        public void StopAndManual()
        {
            // Unlike StopService there is no running check, so the runner is launched even for a
            // service that is already stopped.
            if (IsAdmin)
            {
                StopAndManualInternal();
            }
            else
            {
                RestartServiceWithUACPassingElevation(OptimaJobType.SoaStop, null);
            }
        }

        private void StopAndManualInternal()
        {
            _windowsService.StopAndManual();
        }

        /// <summary>
        /// Uruchomienie usługi z typem startu ustawionym na automatyczny.
        /// </summary>
        public void StartAndAutomaticAndWaitForRunning()
        {
            // The direct path sets Automatic, starts the service, then blocks up to 120 seconds
            // for Running; the runner receives the same SoaStart job as StartService.
            if (IsAdmin)
            {
                StartAndAutomaticAndWaitForRunningInternal();
            }
            else
            {
                RestartServiceWithUACPassingElevation(OptimaJobType.SoaStart, null);
            }
        }

        private void StartAndAutomaticAndWaitForRunningInternal()
        {
            _windowsService.StartAndAutomaticAndWaitForRunning();
        }

        /// <summary>
        /// Ustawia login do usługi.
        /// </summary>
        /// <param name="account">Nazwa konta, na którym usługa działa.</param>
        /// <param name="password">Hasło do konta użytkownika/</param>
        /// <param name="context">設定されているとダイアログ表示</param>
        public void SetServiceAccount(string account, SecureString password, OptimaContext context = null)
        {
            _log.Info("SetServiceAccount: " + account);

            if (context != null)
            {
                // With a context the whole change runs under a wait dialog, including the stop and
                // restart of the service; the context is also handed on so the non-admin path can
                // show its notice.
                context.LogManager.StartOpenWait(string.Format(Properties.Resources.Ustawianie_konta_logowania_dla_usługi_0, _windowsServiceDesc), () => SetServiceAccountInternal(account, password, context));
            }
            else
            {
                SetServiceAccountInternal(account, password, null);
            }
        }

        private void SetServiceAccountInternal(string account, SecureString password, OptimaContext context = null)
        {
            if (IsAdmin)
            {
                // StopService also switches the start mode to Manual, and the StartService below
                // switches it back to Automatic. Example: a running service with Manual start
                // becomes stopped and Manual, gets the new login, then is started as Automatic. A
                // stopped service gets the new login and keeps its start mode.
                var isActive = StopService();
                // Two arguments bind to the two-parameter overload below rather than back to this
                // method, because that overload needs no optional argument.
                SetServiceAccountInternal(account, password);
                if (isActive)
                {
                    // Called without a context, so it sets Automatic and starts the service
                    // directly, with no wait dialog.
                    StartService();
                }
            }
            else
            {
                // The account and password travel to the runner, which makes the change with
                // elevation.
                RestartServiceWithUACPassingElevation(OptimaJobType.SoaChangeAccountCredentials, context, account, password);
            }
        }

        private void SetServiceAccountInternal(string account, SecureString password)
        {
            // Grants the logon-as-service right to the account, then sets the service's login
            // through WMI.
            var properties = new WindowsServiceProperties(_windowsServiceName);
            properties.SetLoginForAccount(account, password);
        }

        /// <summary>
        /// Returns whether the process has the Administrators role; when it does not, and a context
        /// is given with showMessage true, the run-as-administrator message is shown first.
        /// </summary>
        private bool AssertElevated(OptimaContext context = null, bool showMessage = true)
        {
            if (IsAdmin)
            {
                return true;
            }

            if (showMessage && context != null)
            {
                context.MessageShower.ShowMessage(OptimaMessageId.OpBrakPoleniaNaSerwerze, RunAsAdministratorMessage);
            }

            return false;
        }

        /// <summary>Restart service with elevation</summary>
        /// <param name="jobType">The jobType</param>
        /// <param name="context">설정되있으면 확인</param>
        /// <param name="password">The password</param>
        public void RestartServiceWithUACPassingElevation(OptimaJobType jobType, OptimaContext context = null, string account = "", SecureString password = null)
        {
            if (context != null)
            {
                // The notice is shown before any process starts, naming the service and the runner
                // executable.
                context.MessageShower.ShowMessage(OptimaMessageId.OpWywolanieZewnetrznejAplikacjiJakoAdministrator, new MessageParameter(MessageParameters.WynikKodKomunikatu, _windowsServiceName), new MessageParameter(MessageParameters.NazwaProcesu, OptimaCredentials.DalnerixOptimaRunnerExeName));
                // With a CIV context the notice is still shown, but no process is launched.
                if (context.OptimaAccess.CIV)
                {
                    _log.Info("Próba wywołania RestartServiceWithUACPassingElevation z serwera ASP!");
                    return;
                }
            }

            // The runner is looked for next to the application's own binaries, in the AppDomain
            // base directory, which also becomes its working directory.
            var workingDirectory = AppDomain.CurrentDomain.BaseDirectory;

            var credentials = new OptimaCredentials
            {
                JobType = jobType,
                FullExePath = Path.Combine(workingDirectory, OptimaCredentials.DalnerixOptimaRunnerExeName),
                WindowsServiceName = _windowsServiceName,
                WindowsServiceDesc = _windowsServiceDesc
            };
            // Credentials are filled only when an account is given: a password without an account
            // is dropped, and a null password leaves OpePwd unset.
            if (!string.IsNullOrEmpty(account))
            {
                credentials.KodOperatora = account;
                if (password != null)
                {
                    // Here the password leaves the SecureString as Base64 text carried in the
                    // process arguments.
                    credentials.OpePwd = SecureStringHelper.SecureStringToBase64(password);
                }
            }

            // UseShellExecute with the runas verb makes Windows show the elevation prompt; if the
            // user refuses it, Process.Start throws and the exception reaches the caller.
            var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
            {
                FileName = credentials.FullExePath,
                WorkingDirectory = workingDirectory,
                UseShellExecute = true,
                RedirectStandardError = false,
                CreateNoWindow = true,
                Verb = "runas",
                WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                Arguments = credentials.OptimaProcessArguments
            });

            try
            {
                if (process != null)
                {
                    // Blocks the caller for at most 300000 ms (five minutes); on timeout the
                    // runner is killed so this method still returns.
                    if (!process.WaitForExit(300000))
                    {
                        _log.Info("TIMEOUT - zakończono proces bez oczekiwania na jego zakończenie.");
                        process.Kill();
                    }
                }
            }
            finally
            {
                // Disposal runs even when WaitForExit or Kill throws.
                if (process != null)
                {
                    process.Dispose();
                }
            }
        }
    }
}
