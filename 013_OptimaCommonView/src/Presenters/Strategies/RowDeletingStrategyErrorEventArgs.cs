using System;

namespace Optima.Common.View.Presenters.Strategies
{
    /// <summary>
    /// Parametry zdarzenia DeleteError
    /// </summary>
    public class RowDeletingStrategyErrorEventArgs : RowDeletingStrategyEventArgs
    {
        /// <summary>
        /// Inicjalizuje nową instancję klasy <see cref="RowDeletingStrategyErrorEventArgs" /> 
        /// </summary>
        /// <param name="exception">Błąd, który wystąpił w trakcie usuwania elementu</param>
        /// <param name="errorCode">Kod błędu usuwania</param>
        /// <param name="message">Komunikat błędu</param>
        /// <param name="key">Identyfikator elementu, którego dotyczy błąd</param>
        public RowDeletingStrategyErrorEventArgs(Exception exception, int errorCode, string message, object key) : base(key)
        {
            // Exception may be null when the error comes from a cancel reason rather than a thrown
            // exception; the error code is zero then unless a message id supplies one.
            _exception = exception;
            _errorCode = errorCode;
            _message = message;
        }

        /// <summary>
        /// Błąd, który wystąpił w trakcie usuwania elementu
        /// </summary>
        public Exception Exception => _exception;

        /// <summary>
        /// Komunikat błędu
        /// </summary>
        public string Message => _message;

        /// <summary>
        /// Kod błędu usuwania
        /// </summary>
        public int ErrorCode => _errorCode;

        /// <summary>
        /// Zmienna błędu
        /// </summary>
        private readonly Exception _exception;

        /// <summary>
        /// Zmienna kodu błędu
        /// </summary>
        private readonly int _errorCode;

        /// <summary>
        /// Zmienna komunikatu błędu
        /// </summary>
        private readonly string _message = string.Empty;
    }
}
