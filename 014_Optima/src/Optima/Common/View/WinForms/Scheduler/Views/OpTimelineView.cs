/*
 * Timeline view whose only change from its base is to build an OpInnerTimelineView, with new
 * TimelineViewProperties, as its inner view.
 */
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Native;

namespace Optima.Common.View.WinForms.Scheduler.Views
{
	public class OpTimelineView : TimelineView
	{
		public OpTimelineView(SchedulerControl control) : base(control)
		{
			
		}

        protected override InnerSchedulerViewBase CreateInnerView()
        {
            return new OpInnerTimelineView(this, new TimelineViewProperties());
        }
    }
}
