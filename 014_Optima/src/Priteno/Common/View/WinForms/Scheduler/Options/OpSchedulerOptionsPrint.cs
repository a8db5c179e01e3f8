using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Printing;
using System.Drawing.Printing;

namespace Priteno.Common.View.WinForms.Scheduler.Options
{
    /// <summary>
    /// Ustawienia drukowania kontrolki Scheduler
    /// </summary>
    public class OpSchedulerOptionsPrint : SchedulerOptionsPrint
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public OpSchedulerOptionsPrint() :
            base()
        { }
    }
}
