using System;
using Optima.Common.Logic.Log;

namespace Optima.Common.View.Alerts
{
    /// <summary>
    /// Interfejs klasy zarządzającej <see href="https://sweetalert2.github.io/">alertami</see>
    /// wyświetlanymi w okienku przeglądarki.
    /// </summary>
    public interface IAlertManager : IDisposable
    {
        /// <summary>
        /// Stworzenie alertu
        /// </summary>
        /// <param name="severity">Stopień powagi alertu</param>
        /// <param name="caption">Tytuł alertu</param>
        /// <param name="description">Treść alertu</param>
        /// <param name="onAlertClick">Metoda do której zostanie wysłane zdarzenie
        /// kliknięcia na ten alert (opcjonalne)</param>
        void ShowAlert(AlertSeverity severity, string caption, string description, HtmlAlertClickEventHandler onAlertClick = null);

        /// <summary>
        /// Stworzenie alertu
        /// </summary>
        /// <param name="alertParameters">Parametry wyświetlanego alertu</param>
        void ShowAlert(AlertParameters alertParameters);

        /// <summary>
        /// Zamyka wszystkie obecnie otwarte alerty
        /// </summary>
        void CloseAllAlerts();

        /// <summary>
        /// Zatrzymuje obsługę zdarzeń kliknięć na wyświetlanych alertach.
        /// Przydatne w przypadku, gdy na wcześniej otwartej stronie nie były
        /// zamknięte alerty.
        /// </summary>
        void PauseAlerts();

        /// <summary>
        /// Wznawia obsługę zdarzeń kliknięć na wyświetlanych alertach
        /// po tym, gdy zostały zatrzymane (<see cref="PauseAlerts"/>).
        /// </summary>
        void UnpauseAlerts();
    }
}
