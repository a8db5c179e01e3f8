/*
 * Carries a query exception to event handlers, which can set Handled to mark it as dealt with.
 */
using System;

namespace Optima.Common.DataAccess
{
	public class CustomizedQueryExceptionEventArgs: EventArgs
	{
		public CustomizedQueryExceptionEventArgs(Exception exception)
		{
			this.exception = exception;
		}

		public Exception Exception
		{
			get { return exception; }
		}

		public bool Handled
		{
			get { return handled; }
			set { handled = value; }
		}

		private readonly Exception exception;
		private bool handled;
	}
}
