using Optima.Common.Logic.Log;

namespace Optima.Common.View
{
    /// <summary>
    /// Interfejs widoków, w których jest możliwość zapisu komunikatów do okna logu (zmieniania źródła komunikatów).
    /// </summary>
    public interface ISupportLogView
    {
        /// <summary>
        /// Metoda wywoływana do przesłania komunikatów do logu (na stacji i/lub na serwer)
        /// </summary>
        /// <param name="log">Log, do którego będą wysłane komunikaty</param>
        void RedirectMessages(ILog log);
    }
}
