/*
 * Moves keyboard focus to a control after a delay, using a one-shot thread-pool timer that
 * marshals the Focus call onto the control's UI thread.
 */
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Wizardy
{

    public static class DelayedFocus
    {
        public static void SetDelayedFocus(this Control AControl, int delay = 400)
        {
            System.Threading.Timer timer = null;
            // The Infinite period makes the callback run once, and the timer disposes itself after
            // the attempt.
            timer = new System.Threading.Timer(new System.Threading.TimerCallback((e) => {
                try {
                    AControl.Invoke((MethodInvoker)(() => { AControl.Focus(); }));
                }
                catch {
                }
                finally {
                    timer?.Dispose();
                }
            }), null, delay, System.Threading.Timeout.Infinite);
        }
    }

}
