/*
 * Inherits the DevExpress inner week view unchanged and hands the owner and week properties to its
 * base.
 */
using DevExpress.XtraScheduler.Native;

namespace Optima.Common.View.WinForms.Scheduler.Views {
   public class OpInnerWeekView : InnerWeekView {
      public OpInnerWeekView(IInnerSchedulerViewOwner owner, IWeekViewProperties properties) : base(owner, properties) { }
   }
}
