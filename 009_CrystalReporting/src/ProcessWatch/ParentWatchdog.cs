/*
 * Watches a process by id on a background thread, checking once per poll interval (2 s by
 * default). When the process is gone it invokes the callback once, after which the thread ends.
 * Stop only sets a flag, so the thread notices it at its next check, up to one interval later.
 */
using System;
using System.Diagnostics;
using System.Threading;
using log4net;

namespace ProcessWatch
{
    /// <summary>
    /// Polls a parent process id; when that process disappears the watchdog fires the
    /// supplied callback ONCE so the host can self-shutdown.
    /// </summary>
    internal sealed class ParentWatchdog
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ParentWatchdog));

        private readonly int parentPid;
        private readonly Action onParentGone;
        private readonly TimeSpan pollInterval;
        private Thread worker;
        /// <summary>
        /// Volatile because Stop is called on a different thread from the polling one.
        /// </summary>
        private volatile bool stop;

        public ParentWatchdog(int parentProcessId, Action onParentGone, TimeSpan? pollInterval = null)
        {
            this.parentPid = parentProcessId;
            this.onParentGone = onParentGone ?? throw new ArgumentNullException(nameof(onParentGone));
            this.pollInterval = pollInterval ?? TimeSpan.FromSeconds(2);
        }

        public void Start()
        {
            worker = new Thread(Run) { IsBackground = true, Name = "ParentWatchdog" };
            worker.Start();
        }

        public void Stop()
        {
            stop = true;
        }

        private void Run()
        {
            while (!stop)
            {
                if (!IsParentAlive(parentPid))
                {
                    log.WarnFormat("parent pid {0} no longer running — shutting down", parentPid);
                    // Callback exceptions are logged and swallowed; the return that follows
                    // ensures the callback runs at most once.
                    try { onParentGone(); } catch (Exception ex) { log.Error("parent-gone callback threw", ex); }
                    return;
                }
                Thread.Sleep(pollInterval);
            }
        }

        private static bool IsParentAlive(int pid)
        {
            try
            {
                // GetProcessById throws ArgumentException when no process has that id, and both
                // that and InvalidOperationException are treated as the process being gone.
                using (Process p = Process.GetProcessById(pid))
                {
                    return !p.HasExited;
                }
            }
            catch (ArgumentException)
            {
                return false;                 // no such process
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }
    }
}
