/*
 * Marshals delegates, event raises and exceptions onto the thread that owns a given control,
 * through that control's Invoke and BeginInvoke. Each call checks InvokeRequired and runs directly
 * when already on the owning thread. The constructor makes sure the control has a window handle,
 * because marshalling needs one.
 */
namespace Optima.Common.View.WinForms
{
    using System;
    using System.Windows.Forms;
    using Helpers;
    using Optima.Common.Helpers;
    using Optima.Common.View.WinForms.Exceptions;

    public class ControlThreadInvoker : IThreadInvoker
    {
        private readonly Control control;

        public ControlThreadInvoker(Control control)
        {
            this.control = control;
            // Reading Handle creates the handle on the calling thread, which then owns the
            // control; without a handle, InvokeRequired reports false and Invoke cannot marshal.
            if (!control.IsHandleCreated)
            {
                var h = control.Handle;
            }
        }

        public IAsyncResult BeginInvoke(Delegate method, params object[] parameters)
        {
            return this.control.BeginInvoke(method, parameters);
        }

        public IAsyncResult BeginInvoke(Delegate method)
        {
            return this.control.BeginInvoke(method);
        }

        public object EndInvoke(IAsyncResult result)
        {
            return this.control.EndInvoke(result);
        }

        public object Invoke(Delegate method, params object[] parameters)
        {
            return this.control.Invoke(method, parameters);
        }

        public object Invoke(Delegate method)
        {
            return this.control.Invoke(method);
        }

        /// <summary>
        /// Invoke waits for the handler to finish on the owning thread, so the caller sees the
        /// result synchronously.
        /// </summary>
        public void InvokeEvent(EventHandler handler, object sender, EventArgs args)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(handler, sender, args);
            }
            else
            {
                handler(sender, args);
            }
        }

        public void InvokeEvent<T>(EventHandler<T> handler, object sender, T args) where T: EventArgs
        {
            if (this.InvokeRequired)
            {
                this.Invoke(handler, sender, args);
            }
            else
            {
                handler(sender, args);
            }
        }

        public void ThrowException<T>(T exception) where T : Exception
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke makes the exception surface on the owning thread's message loop
                // instead of returning to the calling thread.
                this.BeginInvoke(new Action<T>(this.InnerThrowException), new object[] { exception });
            }
            else
            {
                this.InnerThrowException(exception);
            }
        }

        public bool InvokeRequired
        {
            get { return this.control.InvokeRequired; }
        }

        /// <summary>
        /// Returns the control's window handle.
        /// </summary>
        public IntPtr MainThreadHandle
        {
            get { return this.control.Handle; }
        }

        /// <summary>
        /// An exception with an inner exception is replaced by OptimaControlInvokeException with
        /// its message and full ToString text. Any other exception calls the PreserveStackTrace
        /// helper and is rethrown as the same instance.
        /// </summary>
        private void InnerThrowException<T>(T innerException) where T: Exception
        {
            if (innerException.InnerException!=null)
            {
                throw new OptimaControlInvokeException(innerException.Message, innerException.ToString());
            }

            innerException.PreserveStackTrace();
            throw innerException;
        }

    }
}
