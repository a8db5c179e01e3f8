/*
 * Event data with two separate flags, confirmed and cancelled, which handlers set and the raiser
 * reads back afterwards; both start false.
 */
using System;

namespace Optima.Common.Events
{
	internal class ConfirmationEventArgs : EventArgs
	{
		private bool confirmed;
		private bool cancelled;

		internal bool GetConfirmed()
		{
            return confirmed;
		}

		internal void SetConfirmed(bool value)
		{
            confirmed = value;
		}

        internal bool GetCancelled()
		{
            return cancelled;
		}

        internal void SetCancelled(bool value)
		{
            cancelled = value;
		}
	}
}
