/*
 * Subclasses the DevExpress year view unchanged, passing the control to its base.
 */
using DevExpress.XtraScheduler;

namespace Optima.Common.View.WinForms.Scheduler.Views {
   public class OpYearView : YearView {
      public OpYearView(SchedulerControl control) : base(control) { }
   }
}
