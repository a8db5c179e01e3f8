/*
 * Subclasses the DevExpress Gantt view unchanged, passing the control to its base.
 */
using DevExpress.XtraScheduler;

namespace Optima.Common.View.WinForms.Scheduler.Views {
   public class OpGanttView : GanttView {
      public OpGanttView(SchedulerControl control) : base(control) { }
   }
}
