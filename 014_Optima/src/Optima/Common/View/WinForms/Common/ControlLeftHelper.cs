/*
 * Raises Left shortly after a control's Leave event. Leave starts a one-millisecond WinForms
 * timer, and the timer's first tick fires Left, so handlers run from a later timer message rather
 * than inside Leave.
 */
using System;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Common
{
    public class ControlLeftHelper : IDisposable
    {
        private readonly Control _control;
        private readonly Timer _timer;

        public ControlLeftHelper(Control control)
        {
            _timer = new Timer()
            {
                Interval = 1
            };
            _control = control;
            control.Leave += control_Leave;

            _timer.Tick += _timer_Tick;
        }

        void _timer_Tick(object sender, EventArgs e)
        {
            // Stopping first means each started timer yields one Left; the sender passed on is the
            // timer, not the control.
            _timer.Stop();
            OnLeft(sender, e);
        }

        private void OnLeft(object sender, EventArgs e)
        {
            Left?.Invoke(sender, e);
        }

        void control_Leave(object sender, EventArgs e)
        {
            _timer.Start();
        }


        public event EventHandler Left;

        public void Dispose()
        {
            _timer.Tick -= _timer_Tick;
            _timer.Dispose();
            _control.Leave -= control_Leave;
        }
    }
}
