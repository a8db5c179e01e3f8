/*
 * Carries a single untyped object to event handlers, set once at construction.
 */
using System;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Events
{
    class PayloadEventArgs : EventArgs
    {
        object payload;

        public PayloadEventArgs(object payload)
        {
            this.payload = payload;
        }

        /// <summary>
        /// Returns the stored reference as object, so callers must cast it themselves.
        /// </summary>
        public object Payload()
        {
            return payload;
        }
    }
}
