/*
 * Offer export error that passes a fixed base text and the account and item data to
 * ShopExportException, which builds the displayed message.
 */
using System;

namespace TorvoVel.Exception
{
    public class OfferExportException : ShopExportException
    {
        private const string BASE_EXCEPTION_MSG = "Błąd podczas eksportu oferty.";

        public OfferExportException() : base(BASE_EXCEPTION_MSG) { }
        public OfferExportException(System.Exception innerException, int? accountId, string accountName, string itemId, string rawItemObject) : base(BASE_EXCEPTION_MSG, innerException, accountId, accountName, itemId, rawItemObject) { }
        /// <summary>
        /// A null int? itemId becomes an empty string through ToString, and the raw item object is
        /// left null.
        /// </summary>
        public OfferExportException(System.Exception innerException, int? accountId, string accountName, int? itemId) : base(BASE_EXCEPTION_MSG, innerException, accountId, accountName, itemId.ToString(), null) { }
    }
}
