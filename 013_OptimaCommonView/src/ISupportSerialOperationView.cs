/*
 * Exposes SerialOperationStarted and SerialOperationStopped events plus a read-only
 * SerialOperationActive flag.
 */
using System;

namespace Optima.Common.View
{
    public interface ISupportSerialOperationView
    {
        event EventHandler SerialOperationStarted;
        event EventHandler SerialOperationStopped;
        bool SerialOperationActive { get;}
    }
}
