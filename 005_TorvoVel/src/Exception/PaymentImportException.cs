/*
 * Payment import error that hands its fields to ShopImportException.
 */
using System;

namespace TorvoVel.Exception
{
    public class PaymentImportException : ShopImportException
    {
        private const string BASE_EXCEPTION_MSG = "Błąd podczas importu płatności.";

        public PaymentImportException() : base(BASE_EXCEPTION_MSG) { }
        /// <summary>
        /// The caller's text follows the fixed base text after one space, and the combined string
        /// becomes the base message.
        /// </summary>
        public PaymentImportException(string message, System.Exception innerException, int? accountId, string accountName, string itemId, string rawItemObject)
            : base($"{BASE_EXCEPTION_MSG} {message}", innerException, accountId, accountName, itemId, rawItemObject) { }
    }
}
