/*
 * Implements IThreadInvoker by running every delegate and handler at once on the calling thread,
 * and it reports that no marshalling is needed.
 */
using Optima.Common.Helpers;
using System;
using System.Collections.Generic;

namespace Optima.Common
{
    public class MockThreadInvoker : IThreadInvoker
    {
        /// <summary>
        /// Results from BeginInvoke wait here until EndInvoke pops them, newest first.
        /// </summary>
        readonly Stack<object> invokationResults = new Stack<object>();


        public IAsyncResult BeginInvoke(Delegate method, params object[] parameters)
        {
            // The delegate runs before this returns, and the call gives back null. Exceptions from
            // the delegate arrive wrapped in TargetInvocationException by DynamicInvoke.
            invokationResults.Push(method.DynamicInvoke(parameters));
            return null;
        }

        public IAsyncResult BeginInvoke(Delegate method)
        {
            invokationResults.Push(method.DynamicInvoke(null));
            return null;
        }

        public object EndInvoke(IAsyncResult result)
        {
            // The argument is ignored and the most recent pending result is returned. After two
            // BeginInvoke calls, the first EndInvoke yields the second result; with the stack
            // empty, it throws InvalidOperationException.
            return invokationResults.Pop();
        }

        public object Invoke(Delegate method, params object[] parameters)
        {
            return method.DynamicInvoke(parameters);
        }

        public object Invoke(Delegate method)
        {
            return method.DynamicInvoke(null);
        }

        public void InvokeEvent(EventHandler handler, object sender, EventArgs args)
        {
            handler(sender, args);
        }

        public void InvokeEvent<T>(EventHandler<T> handler, object sender, T args) where T : EventArgs
        {
            handler(sender, args);
        }

        public void ThrowException<T>(T exception) where T : Exception
        {
            exception.PreserveStackTrace();
            throw exception;
        }

        public bool InvokeRequired
        {
            get { return false; }
        }

        public IntPtr MainThreadHandle
        {
            get { return MainThreadHandleStatic; }
        }

        /// <summary>
        /// Static, so every instance reports the same handle; it stays IntPtr.Zero until something
        /// assigns it.
        /// </summary>
        public static IntPtr MainThreadHandleStatic { get; set; } = IntPtr.Zero;
    }
}
