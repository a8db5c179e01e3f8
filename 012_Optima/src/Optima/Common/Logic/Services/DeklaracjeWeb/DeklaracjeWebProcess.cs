/*
 * Starts, checks and stops the external Deklaracje desktop application. Start records the launched
 * process in one static field, which Stop later uses to kill it, so all callers share that single
 * handle. IsRunning and KillZombies find processes by the name "Deklaracje" and act only on those
 * whose Windows owner matches the current process's owner. All diagnostics go to the debug log
 * through output.
 */
namespace Optima.Common.Logic.Services.DeklaracjeWeb
{
    using Optima.Common.Logic.Services.DeklaracjeWeb.Common.ProcessExtensions;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;

    public class DeklaracjeWebProcess
    {
        /// <summary>
        /// Holds only the most recently started process; Stop does not reset it to null.
        /// </summary>
        static Process _process = null;
        /// <summary>
        /// Relative path of the executable; Start prefixes it with the current directory.
        /// </summary>
        static readonly string[] _pathAppTab = new string[] { @"Deklaracje_app\Deklaracje.exe" };

        private static log4net.ILog _logger = null;
        public static log4net.ILog Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = log4net.LogManager.GetLogger(typeof(DeklaracjaWeb));
                }
                return _logger;
            }
        }
        /// <summary>
        /// Builds the full path from the working directory at call time. The method throws instead
        /// of returning false when the file is missing, and returns false only if no process was
        /// recorded.
        /// </summary>
        public static bool Start()
        {
            Start(Directory.GetCurrentDirectory() + @"\" + _pathAppTab[0]);
            return _process != null;
        }
        public static Process Start(string _path)
        {
            // A missing file is logged and then reported as an OptimaMessageException whose Opis
            // parameter holds the path.
            if (File.Exists(_path))
            {
                output("Starting: " + _path);
                var si = new ProcessStartInfo(_path)
                {
                    WindowStyle = ProcessWindowStyle.Normal,
                };

                // Starts the executable with an empty argument string; the object returned becomes
                // the shared _process.
                _process = Process.Start(_path, "");
            }
            else
            {
                output(string.Format(Properties.Resources.EDeklaracjeAppNotFound, _path));
                throw new Exceptions.OptimaMessageException(Optima.Common.OptimaMessageId.DeklaracjeWebAppNotFound, new Optima.Common.MessageParameter("Opis", _path));
            }
            // Runs only after a successful start, because the missing-file branch throws before
            // reaching it.
            SetEventHandler();
            return _process;
        }
        public static void Stop()
        {
            if (_process != null)
            {
                Kill(_process);
            }
        }
        /// <summary>
        /// The parameter hides the static field, so this kills whichever process is passed in and
        /// leaves _process as it is.
        /// </summary>
        public static void Kill(Process _process)
        {
            try
            {
                if (_process != null)
                {
                    _process.Kill();
                }
            }
            catch
            {
                //Nie trzeba nic oprogramowywać 
                //if the process has already exited 
            }
        }
        /// <summary>
        /// Attaches a handler that only logs the exit; nothing else reacts to the process ending.
        /// </summary>
        private static void SetEventHandler()
        {
            if (_process != null)
            {
                _process.Exited += New_process_Exited;
            }
        }

        private static void New_process_Exited(object sender, System.EventArgs e)
        {
            output("Deklaracie.exe Exited...");
        }


        /// <summary>
        /// File.Exists resolves the relative path against the current working directory. The result
        /// is true as soon as one listed path exists.
        /// </summary>
        public static bool Exists()
        {
            bool exist = false;
            foreach (var item in _pathAppTab)
            {
                if (File.Exists(item))
                {
                    exist = true;
                    break;
                }
            }
            return exist;
        }
        /// <summary>
        /// Passing true skips the scan and returns true without logging. Otherwise the method
        /// returns true only if some "Deklaracje" process has the same owner name as this process,
        /// and it logs which case applied.
        /// </summary>
        public static bool IsRunning(bool _notCheck)
        {
            if (_notCheck)
            {
                return true;
            }
            bool yourProcess = false;
            // Uses the WindowsIdentity extension from ProcessExtensions; a failure to read the
            // current process's own owner is not caught here.
            var currentUser = Process.GetCurrentProcess().WindowsIdentity().Name;
            var processes = Process.GetProcessesByName("Deklaracje");
            string processUser;
            foreach (var p in processes)
            {
                try
                {
                    processUser = p.WindowsIdentity().Name;
                    yourProcess = currentUser == processUser;
                    if (yourProcess)
                    {
                        break;
                    }
                }
                catch (System.Exception)
                {
                    //wyjątki wychwycone np. takie kiedy proces jest uruchomiony z innego poziomu niż aktualnie działająca aplikacja np. Zarządca 
                }
            }
            string msg;
            if (yourProcess)
            {
                msg = "Process (Deklaracje) is running by " + currentUser;
            }
            else
            {
                msg = "Process (Deklaracje) is NOT running...";
            }
            output(msg);
            return yourProcess;
        }
        public static void KillZombies()
        {
            // Repeats every 10 ms until no Deklaracje process owned by this user is left. It kills
            // only processes owned by the current user and stops when none of them can be killed.
            var currentUser = Process.GetCurrentProcess().WindowsIdentity().Name;
            // Each pass re-scans through IsRunning(false), which also writes a debug line, so the
            // loop stops once no process of this user is left.
            while (IsRunning(false))
            {
                var processes = Process.GetProcessesByName("Deklaracje");
                bool killed = false;
                foreach (var item in processes)
                {
                    try
                    {
                        // Reading the owner can throw for processes started at another privilege
                        // level; such a process is skipped by the catch below.
                        if (item.WindowsIdentity().Name != currentUser)
                        {
                            continue;
                        }
                        output("Killing: " + item.ProcessName);
                        item.Kill();
                        killed = true;
                    }
                    catch
                    {
                        //owner cannot be read or the process cannot be killed
                    }
                }
                if (!killed)
                {
                    break;
                }
                // Leaves killed processes a short time to terminate before the next scan.
                Thread.Sleep(10);
            }
        }
        /// <summary>
        /// Every message from this class is written at Debug level only.
        /// </summary>
        private static void output(string _tValue)
        {
            Logger.Debug(_tValue);
        }

        /// <summary>
        /// Starts chrome.exe with a local display address; the value is appended to the query
        /// string exactly as given, with no encoding.
        /// </summary>
        public static void OpenDocumentInWebBrowser(string _value)
        {
           string url= "https://localhost:4200/#/display?token=" + _value;
            Process.Start("chrome.exe", url);
        }
    }
}
