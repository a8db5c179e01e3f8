/*
 * Subclasses the DevExpress agenda view unchanged, passing the control to its base.
 */
using DevExpress.XtraScheduler;

namespace Optima.Common.View.WinForms.Scheduler.Views {
   public class OpAgendaView : AgendaView {
      public OpAgendaView(SchedulerControl control) : base(control) { }
   }
}
