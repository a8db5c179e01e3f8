using Optima.Common.Helpers;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Common
{
    /// <summary>
    /// Allows stopping redrawing selected controls.
    /// </summary>
    public class DrawingSuspender : IDisposable
    {
        /// <summary>
        /// Per-control count of outstanding suspensions. An entry that reaches zero is removed, so
        /// a key that is present always means the control is still suspended.
        /// </summary>
        private readonly Dictionary<Control, int> redrawingBalances = new Dictionary<Control, int>();
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, int msg, bool wParam, int lParam);

        /// <summary>
        /// Suspends control drawing.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="suspendOnlyVisible">If true then suspends control only if it is visible.</param>
        public void Suspend(Control control, bool suspendOnlyVisible)
        {
            if (control != null)
            {
                // CanSuspend refuses a control that is already suspended, so repeated Suspend
                // calls are not stacked and the count stays at 1.
                if (CanSuspend(control, suspendOnlyVisible))
                {
                    // The count is raised before the message is sent, so a failure can be rolled
                    // back by the catch below.
                    IncrementSuspended(control);
                    try
                    {
                        // Sending false stops redrawing, and CheckResume sends true to restart it.
                        // Reading Handle can throw, and in that case the count is undone.
                        SendMessage(control.Handle, 0xb, false, 0);
                    }
                    catch
                    {
                        DecrementSuspended(control);
                    }
                }
            }
        }

        /// <summary>
        /// Suspends control drawing.
        /// </summary>
        /// <param name="control">The control.</param>
        public void Suspend(Control control)
        {
            Suspend(control, false);
        }

        /// <summary>
        /// Suspends control drawing, including children.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="suspendOnlyVisible">If true then suspends control only if it is visible.</param>
        public void SuspendRecursive(Control control, bool suspendOnlyVisible)
        {
            if (control != null)
            {
                Suspend(control, suspendOnlyVisible);
                // The parent is handled before its children, and every child gets the same
                // visibility rule.
                control.Controls.Cast<Control>().ForEach((c) => SuspendRecursive(c, suspendOnlyVisible));
            }
        }

        /// <summary>
        /// Resumes control drawing.
        /// </summary>
        /// <param name="control">The control.</param>
        public void Resume(Control control)
        {
            Resume(control, true);
        }

        /// <summary>
        /// Resumes control drawing.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="refresh">If true then refresh after drawing resumed.</param>
        public void Resume(Control control, bool refresh)
        {
            if (control != null)
            {
                CheckResume(control);

                // Refresh only once the count is back to zero, so a control that is still
                // suspended is not repainted.
                if (refresh && !IsSuspended(control))
                {
                    control.Refresh();
                }
            }
        }

        /// <summary>
        /// Resumes control drawing, including children.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="refresh">If true then refresh after drawing resumed.</param>
        public void ResumeRecursive(Control control, bool refresh)
        {
            if (control != null)
            {
                Resume(control, refresh);
                control.Controls.Cast<Control>().ForEach((c) => ResumeRecursive(c, refresh));
            }
        }

        private void CheckResume(Control control)
        {
            if (control != null)
            {
                // Resuming a control that was never suspended does nothing.
                if (IsSuspended(control))
                {
                    DecrementSuspended(control);
                    if (!IsSuspended(control))
                    {
                        try
                        {
                            SendMessage(control.Handle, 0xb, true, 0);
                        }
                        catch
                        {
                            // If redrawing cannot be re-enabled, the count is restored so the
                            // control still reports as suspended.
                            IncrementSuspended(control);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Forcibly resumes control redrawing, no matter how many {@link #suspend} was called.
        /// </summary>
        public void ForceResume(Control control, bool refresh)
        {
            if (control != null)
            {
                if (redrawingBalances.ContainsKey(control))
                {
                    // A count of 1 makes the following Resume drop it to zero and send the resume
                    // message, however high the count was.
                    redrawingBalances[control] = 1;
                }

                Resume(control, refresh);
            }
        }

        /// <summary>
        /// Forcibly resumes all suspended controls.
        /// </summary>
        public void ForceResumeAll(bool refresh)
        {
            // A copy is enumerated because ForceResume removes entries, and removing from the
            // dictionary being enumerated would throw.
            redrawingBalances.ToDictionary(c => c.Key, c => c.Value).ForEach(c => ForceResume(c.Key, refresh));
        }

        /// <summary>
        /// Gets a value indicating whether the control is suspended.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <returns>True if the control is suspended, otherwise false.</returns>
        public bool IsSuspended(Control control)
        {
            int count;
            return redrawingBalances.TryGetValue(control, out count) && count > 0;
        }

        private void DecrementSuspended(Control control)
        {
            // For an unknown control the balance starts at int.MaxValue, so it never equals zero
            // and nothing is removed.
            int balance = int.MaxValue;
            if (redrawingBalances.ContainsKey(control))
            {
                balance = redrawingBalances[control] - 1;
                redrawingBalances[control] = balance;
            }
            if (balance == 0)
            {
                redrawingBalances.Remove(control);
            }
        }

        private bool CanSuspend(Control control, bool suspendOnlyVisible)
        {
            return !IsSuspended(control) && (!suspendOnlyVisible || control.Visible);
        }

        private void IncrementSuspended(Control control)
        {
            int value = 0;
            if (redrawingBalances.ContainsKey(control))
            {
                value = redrawingBalances[control];
            }
            redrawingBalances[control] = value + 1;
        }

        /// <summary>
        /// Every control that is still suspended gets redrawing back, without a refresh.
        /// </summary>
        public void Dispose()
        {
            ForceResumeAll(false);
        }
    }
}
