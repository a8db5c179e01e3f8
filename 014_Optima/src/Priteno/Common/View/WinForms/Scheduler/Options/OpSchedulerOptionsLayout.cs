using DevExpress.Utils;
using DevExpress.XtraScheduler.Native;

namespace Priteno.Common.View.WinForms.Scheduler.Options
{
    /// <summary>
    /// Ustawienia widoczności kontrolek w Schedulerze
    /// </summary>
    public class OpSchedulerOptionsLayout : OptionsLayoutBase
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public OpSchedulerOptionsLayout() :
            base()
        { }
    }
}
