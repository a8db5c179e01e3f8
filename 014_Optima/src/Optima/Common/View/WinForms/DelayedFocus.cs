using System.Threading;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms
{
    using System.Threading;
    public static class DelayedFocus
    {
        public static void SetDelayedFocus(this Control AControl, int delay = 400)
        {
            // The nested using makes Timer resolve to System.Threading.Timer, which fires once,
            // delay milliseconds later, on a pool thread; hence the Invoke.
            Timer t = new Timer( e =>
            {
                // SetFocus from another thread causes an exception, so Invoke the method
                try
                {
                    AControl.Invoke((MethodInvoker)delegate { AControl.Focus(); });
                }
                catch
                {
                    // If the Form has already been closed, an exception is thrown when trying to Invoke the SetFocus method.
                    // The exception is simply ignored.
                }
            }, null, delay, Timeout.Infinite );
        }
    }
}
