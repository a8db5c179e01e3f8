/*
 * Event data that carries an exception to subscribers and lets them report, through Handled, that
 * they dealt with it.
 */
using System;

namespace Optima.Common.Logic.Log
{
    public class AdviseExceptionEventArgs : EventArgs
    {
        public AdviseExceptionEventArgs(Exception exception)
        {
            this.exception = exception;
        }

        public bool Handled { get; set; }
        public Exception Exception { get { return exception; } }

        private readonly Exception exception;
    }
}
