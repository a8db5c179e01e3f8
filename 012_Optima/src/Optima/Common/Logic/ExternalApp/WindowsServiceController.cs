using System;
using System.ComponentModel;
using System.Linq;
using System.ServiceProcess;
using log4net;

namespace Optima.Common.Logic.ExternalApp
{
    /// <summary>
    /// Zarządzanie usługą systemu Windows jako ServiceController.
    /// </summary>
    [Localizable(false)]
    public class WindowsServiceController
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(WindowsServiceController));

        private readonly ServiceController _serviceController;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="windowsServiceName">The windows service name.</param>
        public WindowsServiceController(string windowsServiceName)
        {
            // Matching is exact and case-sensitive on the service name, so a name differing only
            // in case leaves the controller null and the service reported as not installed.
            _serviceController = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName.Equals(windowsServiceName));
            // Logs whether lookup succeeded; every public member below treats a null controller as
            // "not installed" and returns false, empty or does nothing.
            Log.DebugFormat("windowsServiceName = {0} {1}", windowsServiceName, _serviceController == null ? "null" : "serviceController");
        }

        /// <summary>
        /// Gets a value indicating whether the service is installed.
        /// </summary>
        public bool IsInstalled
        {
            get { return _serviceController != null; }
        }

        /// <summary>
        /// Gets a value indicating whether the service is running.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                if (_serviceController != null)
                {
                    // Status is cached by ServiceController, so it must be refreshed here or a
                    // service started or stopped elsewhere would report its old state.
                    _serviceController.Refresh();

                    return (_serviceController.Status == ServiceControllerStatus.Running);
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the Account Name.
        /// </summary>
        public string AccountName
        {
            get
            {
                if (_serviceController != null)
                {
                    // Read through WMI on each call rather than cached, so a logon change made by
                    // the elevated helper shows up immediately.
                    var properties = new WindowsServiceProperties(_serviceController.ServiceName);
                    return properties.AccountName;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Uruchomienie usługi.
        /// </summary>
        /// <returns>True - usługę uruchomiono, False - usługa już była uruchomiona.</returns>
        public bool StartService()
        {
            if (_serviceController == null)
            {
                return false;
            }

            // Status is refreshed before this check, so a change made elsewhere is seen.
            _serviceController.Refresh();
            if (_serviceController.Status != ServiceControllerStatus.Running)
            {
                try
                {
                    _serviceController.Start();
                }
                catch (InvalidOperationException ex)
                {
                    // Start wraps the Win32 error in InnerException; joining both messages puts
                    // the real cause in the text shown to the user, e.g. "Cannot start service X."
                    // plus " Access is denied" gives "Cannot start service X. Access is denied.".
                    if (ex.InnerException != null)
                    {
                        var message = ex.Message + " " + ex.InnerException.Message;
                        // Adds a final full stop only when missing, so the combined message never
                        // ends with two dots.
                        if (message.Substring(message.Length - 1, 1) != ".")
                        {
                            message += ".";
                        }
                        throw new InvalidOperationException(message, ex);
                    }

                    // Without an inner exception the original exception is rethrown unchanged,
                    // keeping its stack trace.
                    throw;
                }

                _serviceController.Refresh();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Zatrzymanie usługi.
        /// </summary>
        /// <returns>True - usługę zatrzymano, False - usługa już była zatrzymana.</returns>
        public bool StopService()
        {
            if (_serviceController == null)
            {
                return false;
            }

            // Already stopped counts as success, unlike StartService, which returns false when the
            // service is already running.
            _serviceController.Refresh();
            if (_serviceController.Status == ServiceControllerStatus.Stopped)
            {
                return true;
            }

            // Pending, paused and other states return false without stopping; Stop only sends the
            // request and does not wait.
            if (_serviceController.Status == ServiceControllerStatus.Running)
            {
                _serviceController.Stop();
                _serviceController.Refresh();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Pauzowanie pracy usługi.
        /// </summary>
        /// <returns>True - usługę spauzowano, False - usługa nie mogła być spauzowana.</returns>
        public bool PauseService()
        {
            if (_serviceController == null)
            {
                return false;
            }

            if (_serviceController.Status == ServiceControllerStatus.Running)
            {
                _serviceController.Pause();
                _serviceController.Refresh();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Kontynuacja pracy usługi po pauzie.
        /// </summary>
        /// <returns>True - usługa kontynuuje pracę, False - usługa nie mogła być wznowiona.</returns>
        public bool ContinueService()
        {
            if (_serviceController == null)
            {
                return false;
            }

            if (_serviceController.Status == ServiceControllerStatus.Paused)
            {
                _serviceController.Continue();
                _serviceController.Refresh();
                return true;
            }

            return false;
        }

        /// <summary>
        /// The stop.
        /// </summary>
        public void Stop()
        {
            StopService();
        }

        /// <summary>
        /// Restart Service.
        /// </summary>
        public void Restart()
        {
            // Waiting for Stopped matters here, because StartService would otherwise see a
            // StopPending state, call Start and fail.
            StopAndWait();

            StartService();
        }

        /// <summary>
        /// Stop And Manual.
        /// </summary>
        public void StopAndManual()
        {
            StopAndWait();
            SetServiceStartMode(WindowsServiceStartMode.Manual);
        }

        /// <summary>
        /// The start and automatic and wait for running.
        /// </summary>
        public void StartAndAutomaticAndWaitForRunning()
        {
            // Start mode is set before starting so the service still comes back automatically if
            // it stops later.
            SetServiceStartMode(WindowsServiceStartMode.Automatic);
            StartService();
            WaitForStatus(ServiceControllerStatus.Running);
        }

        /// <summary>
        /// The stop and wait.
        /// </summary>
        public void StopAndWait()
        {
            StopService();

            WaitForStatus(ServiceControllerStatus.Stopped);
        }

        private void WaitForStatus(ServiceControllerStatus status)
        {
            // Two minutes; WaitForStatus throws System.ServiceProcess.TimeoutException if the
            // status is not reached in time.
            var timeout = TimeSpan.FromMilliseconds(120000);

            if (_serviceController != null)
            {
                _serviceController.WaitForStatus(status, timeout);
            }
        }

        /// <summary>
        /// Sets the service start mode
        /// </summary>
        /// <param name="mode">The start-up mode.</param>
        public void SetServiceStartMode(WindowsServiceStartMode mode)
        {
            if (_serviceController == null)
            {
                return;
            }

            // Goes through WMI, which needs admin rights; callers in WindowsServiceHelper check
            // IsAdmin first.
            var properties = new WindowsServiceProperties(_serviceController.ServiceName);
            properties.StartMode = mode;
        }

        /// <summary>
        /// Starts and wait for running
        /// </summary>
        public void StartServiceAndWaitForRunning()
        {
            StartService();

            WaitForStatus(ServiceControllerStatus.Running);
        }
    }
}
