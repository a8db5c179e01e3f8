/*
 * Import error that records the account id, account name and shop item id. Its Message combines
 * them with a fixed base text followed by the messages of the whole inner exception chain.
 */
using System;

namespace TorvoVel.Exception
{
    /// <summary>
    /// Class AcceptOrderException was created because we want to send a notification in case of an error during import.
    /// </summary>
    public class AcceptOrderException : WelbelioException
    {
        private const string BASE_EXCEPTION_MSG = "Błąd podczas importu zamówienia.";

        public AcceptOrderException(System.Exception innerException, int? accountId, string accountName, string itemId)
            : base(BASE_EXCEPTION_MSG, innerException)
        {
            AccountId = accountId;
            AccountName = accountName;
            ItemId = itemId;
        }

        public int? AccountId { get; set; }

        public string AccountName { get; set; }

        public string ItemId { get; set; }

        public override string Message { get => $"Nazwa konta/integracji: '{AccountName}', Id konta/integracji: '{AccountId}', Identyfikator ze sklepu: '{ItemId}'. {GetAllMessages(InnerException, BASE_EXCEPTION_MSG)}"; }

        /// <summary>
        /// Walks InnerException links recursively and appends each message after a space. Example:
        /// inner A wrapping B gives "base A.Message B.Message", and a null inner exception leaves
        /// the base text alone.
        /// </summary>
        private string GetAllMessages(System.Exception e, string msgs = "")
        {
            if (e == null) return msgs;
            msgs = msgs + " " + e.Message;
            return GetAllMessages(e.InnerException, msgs);
        }
    }
}
