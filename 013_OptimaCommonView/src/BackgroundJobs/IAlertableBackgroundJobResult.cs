using Optima.Common.Logic.BackgroundJobs;
using Optima.Common.View.Alerts;

namespace Optima.Common.View.BackgroundJobs
{
    /// <summary>
    /// Interfejs wyniku zadania tła umożliwiającego wyświetlenie alertu po jego zakończeniu.
    /// </summary>
    public interface IAlertableBackgroundJobResult : IBackgroundJobResult
    {
        /// <summary>
        /// Czy alert po wykonaniu zadania powinien zostać wyświetlony?
        /// </summary>
        bool ShowAlert { get; set; }

        /// <summary>
        /// Treść alertu po zakończeniu wykonywania zadania.
        /// </summary>
        string AlertDescription { get; }
        
        /// <summary>
        /// Powaga alertu po zakończeniu wykonywania zadania.
        /// </summary>
        AlertSeverity AlertSeverity { get; }

        /// <summary>
        /// Ustawienie danych treści alertu po zakończeniu wykonywania zadania oraz indykacja chęci jego wyświetlenia.
        /// </summary>
        /// <param name="description">Treść alertu</param>
        /// <param name="severity">Powaga alertu</param>
        void SetAlert(string description, AlertSeverity severity);
    }
}
