/*
 * Inherits the DevExpress inner month view unchanged and hands the owner and month properties to
 * its base.
 */
using DevExpress.XtraScheduler.Native;

namespace Optima.Common.View.WinForms.Scheduler.Views {
   public class OpInnerMonthView : InnerMonthView {
      public OpInnerMonthView(IInnerSchedulerViewOwner owner, IMonthViewProperties properties) : base(owner, properties) { }
   }
}
