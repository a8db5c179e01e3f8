/*
 * Base for import errors with the same shape as ShopExportException. It keeps the account id,
 * name, shop item id and raw item, and Message names them before the base text and each inner
 * exception message in turn.
 */
using System;

namespace TorvoVel.Exception
{
    public class ShopImportException : WelbelioException
    {
        string _baseMsg;

        public ShopImportException(string baseMsg, System.Exception innerException, int? accountId, string accountName, string itemId, string rawItemObject) : base(baseMsg, innerException)
        {
            _baseMsg = baseMsg;
            AccountId = accountId;
            AccountName = accountName;
            ItemId = itemId;
            RawItemObject = rawItemObject;
        }

        public ShopImportException(string baseMsg) : base(baseMsg)
        {
            _baseMsg = baseMsg;
        }

        public int? AccountId { get; set; }

        public string AccountName { get; set; }

        /// <summary>
        /// Stored but never printed by Message.
        /// </summary>
        public string RawItemObject { get; set; }

        public string ItemId { get; set; }

        public override string Message { get => $"Nazwa konta/integracji: '{AccountName}', Id konta/integracji: '{AccountId}', Identyfikator ze sklepu: '{ItemId}'. {GetAllMessages(InnerException, _baseMsg)}"; }

        /// <summary>
        /// Example: base "X" with inner A wrapping B gives "X A B"; the recursion stops at the
        /// first null inner exception.
        /// </summary>
        private string GetAllMessages(System.Exception e, string msgs = "")
        {
            if (e == null) return msgs;
            msgs = msgs + " " + e.Message;
            return GetAllMessages(e.InnerException, msgs);
        }
    }
}
