/*
 * Inherits the DevExpress inner day view unchanged and hands the owner and day properties to its
 * base.
 */
using DevExpress.XtraScheduler.Native;

namespace Optima.Common.View.WinForms.Scheduler.Views {
   public class OpInnerDayView : InnerDayView {
      public OpInnerDayView(IInnerSchedulerViewOwner owner, IDayViewProperties properties) : base(owner, properties) { }
   }
}
