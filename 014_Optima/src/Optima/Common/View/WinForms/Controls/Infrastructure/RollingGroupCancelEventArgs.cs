/*
 * Cancelable event arguments with a settable UserCalled flag, which is false unless set.
 */
using System.ComponentModel;

namespace Optima.Common.View.WinForms.Controls.Infrastructure {
	public class RollingGroupCancelEventArgs : CancelEventArgs {
		bool userCalled;
		public bool UserCalled { get { return userCalled; } set { userCalled = value; } }
	}
}
