/*
 * Base for export errors that stores the account id, account name, item id and raw item text.
 * Message is rebuilt as a line naming the account and offer, followed by the base text and the
 * messages of the whole inner exception chain.
 */
using System;

namespace TorvoVel.Exception
{
    public class ShopExportException : WelbelioException
    {
        /// <summary>
        /// Kept so the overridden Message can start its chain from the constructor text.
        /// </summary>
        readonly string _baseMsg;

        public ShopExportException(string baseMsg, System.Exception innerException, int? accountId, string accountName, string itemId, string rawItemObject) : base(baseMsg, innerException)
        {
            _baseMsg = baseMsg;
            AccountId = accountId;
            AccountName = accountName;
            ItemId = itemId;
            RawItemObject = rawItemObject;
        }

        /// <summary>
        /// Leaves the account and item data null, which Message prints as empty quotes, e.g.
        /// "Oferta: ''".
        /// </summary>
        public ShopExportException(string baseMsg) : base(baseMsg)
        {
            _baseMsg = baseMsg;
        }

        public int? AccountId { get; set; }

        public string AccountName { get; set; }

        public string RawItemObject { get; set; }

        public string ItemId { get; set; }

        public override string Message { get => $"Nazwa konta/integracji: '{AccountName}', Id konta/integracji: '{AccountId}', Oferta: '{ItemId}'. {GetAllMessages(InnerException, _baseMsg)}"; }

        private string GetAllMessages(System.Exception e, string msgs = "")
        {
            if (e == null) return msgs;
            msgs = msgs + " " + e.Message;
            return GetAllMessages(e.InnerException, msgs);
        }
    }
}
