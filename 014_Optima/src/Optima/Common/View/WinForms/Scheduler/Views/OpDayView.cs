/*
 * Day view whose only change from its base is to build an OpInnerDayView, with a new
 * DayViewProperties instance, as its inner view.
 */
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Native;

namespace Optima.Common.View.WinForms.Scheduler.Views
{
    public class OpDayView : DayView
    {
        public OpDayView(SchedulerControl control) : base(control)
        {
		}

        protected override InnerSchedulerViewBase CreateInnerView()
        {
            return new OpInnerDayView(this, new DayViewProperties());
        }
    }
}
