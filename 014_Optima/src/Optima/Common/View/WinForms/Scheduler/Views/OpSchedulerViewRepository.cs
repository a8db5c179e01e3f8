/*
 * Fills the scheduler's view set by overriding the DevExpress repository hook, registering eight
 * custom views built on the owning SchedulerControl in a fixed order.
 */
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Native;

namespace Optima.Common.View.WinForms.Scheduler.Views {
   public class OpSchedulerViewRepository : SchedulerViewRepository {
      protected override void CreateViews(InnerSchedulerControl control) {
         // The owner must be a SchedulerControl, or this cast throws InvalidCastException before
         // any view is registered.
         SchedulerControl schedulerControl = (SchedulerControl)control.Owner;
         RegisterView(new OpDayView(schedulerControl));
         RegisterView(new OpWorkWeekView(schedulerControl));
         RegisterView(new OpFullWeekView(schedulerControl));
         RegisterView(new OpWeekView(schedulerControl));
         RegisterView(new OpMonthView(schedulerControl));
         RegisterView(new OpTimelineView(schedulerControl));
         RegisterView(new OpGanttView(schedulerControl));
         RegisterView(new OpAgendaView(schedulerControl));
      }
   }
}
