using System;

namespace Optima.Common.View.WinForms.Exceptions
{
    /// <summary>
    /// Wyjątek zwracany w przypadku niepowodzenia przy wywoływaniu kontrolki.
    /// </summary>
    public class OptimaControlInvokeException : Exception
    {
        private readonly string _details;

        /// <summary>
        /// Tworzy nowy wyjątek.
        /// </summary>
        /// <param name="message">Wiadomość.</param>
        /// <param name="details">Szczegóły.</param>
        public OptimaControlInvokeException(string message, string details) : base(message)
        {
            // Details are stored as given, null included, and kept apart from Message, which holds
            // only the message argument.
            _details = details;
        }

        /// <summary>
        /// Opis niepowodzenia.
        /// </summary>
        public string Details
        {
            get
            {
                return _details;
            }
        }
    }
}
