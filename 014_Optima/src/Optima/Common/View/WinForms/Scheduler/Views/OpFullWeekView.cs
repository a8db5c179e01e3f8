/*
 * Full-week view that differs from its base only by supplying an OpInnerFullWeekView, built with
 * new FullWeekViewProperties, as its inner view.
 */
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Native;

namespace Optima.Common.View.WinForms.Scheduler.Views
{
    public class OpFullWeekView : FullWeekView
    {
		public OpFullWeekView(SchedulerControl control) : base(control)
		{
			
		}

        protected override InnerSchedulerViewBase CreateInnerView()
        {
            return new OpInnerFullWeekView(this, new FullWeekViewProperties());
        }

    }
}
