/*
 * Inherits the DevExpress inner work-week view unchanged and hands the owner and work-week
 * properties to its base.
 */
using DevExpress.XtraScheduler.Native;

namespace Optima.Common.View.WinForms.Scheduler.Views {
   public class OpInnerWorkWeekView : InnerWorkWeekView {
      public OpInnerWorkWeekView(IInnerSchedulerViewOwner owner, IWorkWeekViewProperties properties) : base(owner, properties) { }
   }
}
