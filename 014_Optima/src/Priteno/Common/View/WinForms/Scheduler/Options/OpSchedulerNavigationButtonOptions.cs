using DevExpress.XtraScheduler;

namespace Priteno.Common.View.WinForms.Scheduler.Options
{
    /// <summary>
    /// Ustawienia dodających przycisków w przypadku nawigacji
    /// </summary>
    public class OpSchedulerNavigationButtonOptions : SchedulerNavigationButtonOptions
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public OpSchedulerNavigationButtonOptions() :
            base()
        { }
    }
}
