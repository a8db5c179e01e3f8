/*
 * Adds an extension that returns the inner scheduler control's owner as a SchedulerControl, or
 * null when the owner is another type.
 */
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Native;

namespace Optima.Common.View.WinForms.Scheduler
{
	public static class InnerSchedulerControlExtensions
	{
		public static SchedulerControl GetSchedulerControl(this InnerSchedulerControl innerSchedulerControl)
		{
			return innerSchedulerControl.Owner as SchedulerControl;
		}
	}
}
