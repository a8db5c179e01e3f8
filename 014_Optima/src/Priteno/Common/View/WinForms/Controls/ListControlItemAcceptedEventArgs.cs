/*
 * Event arguments for an accepted list item, carrying the ListControlAcceptCause given at
 * construction and exposed read-only through AcceptCause.
 */
using System;

using ListControlAcceptCause = Optima.Common.View.WinForms.Controls.ListControlAcceptCause;
namespace Priteno.Common.View.WinForms.Controls
{
	public class ListControlItemAcceptedEventArgs : EventArgs
    {
		private readonly ListControlAcceptCause acceptCause;

		public ListControlItemAcceptedEventArgs(ListControlAcceptCause acceptCause)
		{
			this.acceptCause = acceptCause;
		}

		public ListControlAcceptCause AcceptCause
		{
			get { return acceptCause; }
		}
	}
}
