/*
 * Order import error that passes a fixed base text with the account, item id and raw item data on
 * to ShopImportException.
 */
using System;

namespace TorvoVel.Exception
{
    public class OrderImportException : ShopImportException
    {
        private const string BASE_EXCEPTION_MSG = "Błąd podczas importu zamówienia.";

        public OrderImportException() : base(BASE_EXCEPTION_MSG) { }
        public OrderImportException(System.Exception innerException, int? accountId, string accountName, string itemId, string rawItemObject)
            : base(BASE_EXCEPTION_MSG, innerException, accountId, accountName, itemId, rawItemObject) { }
    }
}
