using System.ComponentModel;
using Optima.Common.Logic.Messages;

namespace Optima.Common.View.Presenters.Strategies
{
    /// <summary>
    /// Parametry zdarzeń usuwania rekordu
    /// </summary>
    public class RowDeletingStrategyEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Inicjalizuje nową instancję klasy <see cref="RowDeletingStrategyEventArgs" />
        /// </summary>
        /// <param name="key">Identyfikator rekordu, którego dotyczy zdarzenie</param>
        public RowDeletingStrategyEventArgs(object key)
        {
            // Cancel starts false as in CancelEventArgs; handlers set Cancel together with
            // CancelMessage or CancelMessageText to have the reason reported.
            this._key = key;
        }

        /// <summary>
        /// Identyfikator rekordu, którego dotyczy zdarzenie
        /// </summary>
        public object Key => this._key;

        /// <summary>
        /// Komunikat wyjaśniający powód anulowania usunięcia
        /// </summary>
        public Optima.Common.Logic.Messages.OptimaMessage CancelMessage
        {
            // When set, the strategy takes its MessageText in preference to CancelMessageText, and
            // its MessageId supplies the error code.
            get => this._cancelMessage;
            set => this._cancelMessage = value;
        }

        /// <summary>
        /// Tekst wyjaśniający powód anulowania usunięcia
        /// </summary>
        public string CancelMessageText
        {
            // Defaults to empty, so a cancel without any text is treated as a silent skip by the
            // strategy.
            get => this._cancelMessageText;
            set => this._cancelMessageText = value;
        }

        /// <summary>
        /// Zmienna identyfikatora rekordu
        /// </summary>
        private readonly object _key;

        /// <summary>
        /// Zmienna komunikatu wyjaśniającego powód anulowania usunięcia
        /// </summary>
        private Optima.Common.Logic.Messages.OptimaMessage _cancelMessage;

        /// <summary>
        /// Zmienna tekstu wyjaśniającego powód anulowania usunięcia
        /// </summary>
        private string _cancelMessageText = string.Empty;
    }
}
