/*
 * Inherits the WinForms inner timeline view unchanged and hands the owner and timeline properties
 * to its base.
 */
using DevExpress.XtraScheduler.Native;

namespace Optima.Common.View.WinForms.Scheduler.Views {
   public class OpInnerTimelineView : WinInnerTimelineView {
      public OpInnerTimelineView(IInnerSchedulerViewOwner owner, ITimelineViewProperties properties) : base(owner, properties) { }
   }
}
