/*
 * Work-week view that only overrides inner-view creation, returning an OpInnerWorkWeekView built
 * with a new WorkWeekViewProperties instance.
 */
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Native;

namespace Optima.Common.View.WinForms.Scheduler.Views
{
	public class OpWorkWeekView : WorkWeekView
	{
		public OpWorkWeekView(SchedulerControl control) : base(control)
		{
			
		}

        protected override InnerSchedulerViewBase CreateInnerView()
        {
            return new OpInnerWorkWeekView(this, new WorkWeekViewProperties());
        }

    }
}
