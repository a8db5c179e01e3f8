using Optima.Common.Logic.BackgroundJobs;
using Optima.Common.View.Alerts;

namespace Optima.Common.View.BackgroundJobs
{
    /// <summary>
    /// Interfejs kontekstu zadania tła umożliwiającego wyświetlanie alertów i otwieranie okien.
    /// </summary>
    public interface IAlertableBackgroundJobContext : IBackgroundJobContext
    {
        /// <summary>
        /// Menadżer alertów
        /// </summary>
        IAlertManager AlertManager { get; }
        
        /// <summary>
        /// Fabryka widoków
        /// </summary>
        IViewFactory ViewFactory { get; }
    }
}
