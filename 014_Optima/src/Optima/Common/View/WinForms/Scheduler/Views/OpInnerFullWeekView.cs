/*
 * Inherits the DevExpress inner full-week view unchanged and hands the owner and full-week
 * properties to its base.
 */
using DevExpress.XtraScheduler.Native;

namespace Optima.Common.View.WinForms.Scheduler.Views {
   public class OpInnerFullWeekView : InnerFullWeekView {
      public OpInnerFullWeekView(IInnerSchedulerViewOwner owner, IFullWeekViewProperties properties) : base(owner, properties) { }
   }
}
