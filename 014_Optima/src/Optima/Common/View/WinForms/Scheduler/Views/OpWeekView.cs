/*
 * Week view that only overrides inner-view creation, returning an OpInnerWeekView built with a new
 * WeekViewProperties instance.
 */
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Native;

namespace Optima.Common.View.WinForms.Scheduler.Views
{
	public class OpWeekView : WeekView
	{
		public OpWeekView(SchedulerControl control) : base(control)
		{
		}

        protected override InnerSchedulerViewBase CreateInnerView()
        {
            return new OpInnerWeekView(this, new WeekViewProperties());
        }
    }
}
