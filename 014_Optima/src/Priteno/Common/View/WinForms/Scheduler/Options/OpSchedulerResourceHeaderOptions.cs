using DevExpress.XtraScheduler;

namespace Priteno.Common.View.WinForms.Scheduler.Options
{
    /// <summary>
    /// ustawia wyświetlanie nagłówków zasobów
    /// </summary>
    public class OpSchedulerResourceHeaderOptions : SchedulerResourceHeaderOptions
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public OpSchedulerResourceHeaderOptions() :
            base()
        { }
    }
}
