/*
 * Replaces the default debug listener with one shared instance. That instance writes each failed
 * assert to the output and, where UI is allowed, asks the user through AssertForm whether to
 * ignore it, ignore it for good, debug or exit. The line cache and the ignore list are static and
 * shared by all asserts; Setup must run before asserts reach this listener.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Permissions;
using System.Windows.Forms;
using Optima.Common.DesignByContract;

namespace Optima.Common.View.WinForms.TraceListener
{
    public class OptimaTraceListener : DefaultTraceListener
    {
        #region Constructors

        static OptimaTraceListener()
        {
            Instance = new OptimaTraceListener();
            LineCache = new Dictionary<string, string>();
            IgnoredAsserts = new Dictionary<string, string>();
        }

        /// <summary>
        /// Takes out the listener registered under the name 'Default' and adds the singleton in its
        /// place.
        /// </summary>
        public static void Setup()
        {
            Debug.Listeners.Remove("Default");
            Debug.Listeners.Add(Instance);
        }

        private OptimaTraceListener()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// ThreadStatic gives each thread its own form, as a WinForms form belongs to the thread
        /// that created it.
        /// </summary>
        [ThreadStatic]
        private static AssertForm assertForm;

        private static readonly OptimaTraceListener Instance;

        private static readonly IDictionary<string, string> LineCache;

        private static readonly IDictionary<string, string> IgnoredAsserts;

        /// <summary>
        /// Created on first use on each thread and then reused for every assert on that thread.
        /// </summary>
        private static AssertForm AssertForm
        {
            get { return assertForm = assertForm ?? new AssertForm(); }
        }

        #endregion

        #region Methods

        [DebuggerHidden]
        public override void Fail(string message, string detailMessage)
        {
            AssertMessage dialog = new AssertMessage(new StackTrace(4, true), message, detailMessage, LineCache);
            WriteAssertMessage(dialog);

            // Ignoring works per file and line, so every later assert at that line is silenced.
            if (IgnoredAsserts.ContainsKey(dialog.GetLineCacheKey()))
            {
                return;
            }

            if (AssertUiEnabled && CanShowUi())
            {
                switch (AssertForm.Fail(dialog))
                {
                    case AssertResult.Debug:
                        // When no debugger is attached, Launch asks for one to attach before Break
                        // stops execution.
                        if (!Debugger.IsAttached)
                        {
                            Debugger.Launch();
                        }

                        Debugger.Break();
                        break;

                    case AssertResult.Abort:
                        Application.Exit();
                        break;

                    case AssertResult.IgnoreAll:
                        IgnoredAsserts.Add(dialog.GetLineCacheKey(), string.Empty);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the banner, the two caption texts, the message, the detail and the stack trace,
        /// each on its own line, through the base listener's WriteLine.
        /// </summary>
        private void WriteAssertMessage(AssertMessage dialog)
        {
            string lines =
                OptimaTraceListenerResources.DebugAssertBanner +
                Environment.NewLine +
                OptimaTraceListenerResources.DebugAssertShortMessage +
                Environment.NewLine +
                dialog.Message +
                Environment.NewLine +
                OptimaTraceListenerResources.DebugAssertLongMessage +
                Environment.NewLine +
                dialog.DetailMessage +
                Environment.NewLine +
                dialog.StackTrace;

            WriteLine(lines);
        }

        /// <summary>
        /// UI counts as allowed only when the demand for SafeSubWindows permission succeeds; any
        /// exception yields false.
        /// </summary>
        private static bool CanShowUi()
        {
            bool ret = false;
            try
            {
                new UIPermission(UIPermissionWindow.SafeSubWindows).Demand();
                ret = true;
            }
            catch { }

            return ret;
        }

        #endregion
    }
}
