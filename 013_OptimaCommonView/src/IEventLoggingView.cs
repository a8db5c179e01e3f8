namespace Optima.Common.View
{
    /// <summary>
    /// Definiuje właściwości obsługi rejestrowania zdarzeń dla bieżącego formularza.
    /// </summary>
    public interface IEventLoggingView
    {
        /// <summary>
        /// Pobiera wartość określająca, czy zdarzenia wewnętrznego dziennika zdarzeń będą rejestrowane jako zwykłe.
        /// </summary>
        bool LogEventsAsCommon { get; }
    }
}
