/*
 * Turns the ILogoutEvent callback into a .NET Logout event, raised only when someone has
 * subscribed.
 */
using System;
using CDNBase;

namespace Optima.Common
{
	internal class LogoutEventHerlper : ILogoutEvent
	{
		#region ILogoutEvent Members

		public event EventHandler Logout;

		public void OnLogoutEvent()
		{
			if (Logout != null)
			{
				Logout(this, EventArgs.Empty);
			}
		}

		#endregion
	}
}
