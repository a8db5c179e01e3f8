/*
 * Event data carrying why a drop-down grid item was accepted; the cause is fixed at construction
 * and read through Cause.
 */
using System;

namespace Optima.Common.View.WinForms.Controls
{
	public class DropDownGridItemAcceptedEventArgs : EventArgs
	{
		private readonly DropDownGridItemAcceptationCause _cause;
		public DropDownGridItemAcceptedEventArgs( DropDownGridItemAcceptationCause cause )
		{
			_cause = DropDownGridItemAcceptationCause.Other;
			_cause = cause;
		}

		public DropDownGridItemAcceptationCause Cause
		{
			get { return _cause; }
		}
	}
}
