/*
 * Handle to a wait window: two close events, an AdviseException event, Text and state flags, and
 * Close, Advise and Join calls.
 */
using System;

namespace Optima.Common.Logic.Log
{
    public interface IWait
    {
        event EventHandler Closed;
        event EventHandler UnsynchronizedClosed;
        event EventHandler<AdviseExceptionEventArgs> AdviseException;
        string Text { get; }
        bool IsAdvising { get; }
        bool IsClosed { get; }

        void Close();
        void Advise();
        void Join();
    }
}
