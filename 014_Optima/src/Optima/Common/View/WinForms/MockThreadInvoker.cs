/*
 * Implements the thread-invoker interface for single-threaded use: InvokeRequired always reports
 * false, events run directly on the caller's thread, and delegate invocation is forwarded to one
 * private Control created in the constructor.
 */
using System;
using System.Windows.Forms;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms
{
	public class MockThreadInvoker : IThreadInvoker
	{
		/// <summary>
		/// All Invoke, BeginInvoke and EndInvoke calls go through this one Control.
		/// </summary>
		private readonly Control __invokableHelper;

		public MockThreadInvoker()
		{
			__invokableHelper = new Control();
		}

		public IAsyncResult BeginInvoke(Delegate method, params object[] parameters)
		{
			return __invokableHelper.BeginInvoke(
				method, parameters);
		}

		public IAsyncResult BeginInvoke(Delegate method)
		{
			return __invokableHelper.BeginInvoke(
				method);
		}

		public object EndInvoke(IAsyncResult result)
		{
			return __invokableHelper.EndInvoke(
				result);
		}

		public object Invoke(Delegate method, params object[] parameters)
		{
			return __invokableHelper.Invoke(
				method, parameters);
		}

		public object Invoke(Delegate method)
		{
			return __invokableHelper.Invoke(
				method);
		}

		public void InvokeEvent(EventHandler handler, object sender, EventArgs args)
		{
			// Runs synchronously on the current thread, so a null handler throws
			// NullReferenceException here.
			handler(sender, args);
		}

		public void InvokeEvent<T>(EventHandler<T> handler, object sender, T args) where T : EventArgs
		{
			handler(sender, args);
		}

		public void ThrowException<T>(T exception) where T : Exception
		{
			exception.PreserveStackTrace();
			// Throws on the caller's thread rather than marshalling elsewhere.
			throw exception;
		}

		public Boolean InvokeRequired
		{
			get { return false; }
		}

		public IntPtr MainThreadHandle
		{
			// Reading Control.Handle creates the window handle if it does not exist yet.
			get { return __invokableHelper.Handle; }
		}
	}
}
