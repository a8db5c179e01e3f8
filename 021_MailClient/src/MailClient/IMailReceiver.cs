/*
 * COM-visible dual interface for receiving mail. Its members cover setting credentials and opening
 * and ending a session, fetching the next message, all new messages or one IMAP message, and
 * deleting or marking messages for deletion. Progress counters and a settable RequestStop are also
 * exposed. The fetch methods take an IMailClientException object as an argument, so errors can be
 * reported through it.
 */
using System;
using System.Runtime.InteropServices;

namespace MailClient
{
    /// <summary>
    /// The DispId numbers are part of the COM contract, because late-bound callers address members
    /// by these ids; renumbering one breaks those callers.
    /// </summary>
    [ComVisible(true), Guid("22A1C14C-1B91-4a3d-85E7-CE2C7484F3CB")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMailReceiver
    {
        [DispId(1)]
        void SetCredentials(string user, string password, string server, int port, int useSSL, int authMethod, string mailIdConnectionString, int mkeid);

        [DispId(2)]
        void OpenSession(string MailIdConnectionString, string MailIdTableName, ref int WspieraUIDL, int mkeid);

        [DispId(3)]
        void EndSession(bool everythingOK);

        /// <summary>
        /// Takes the same error object as GetNextMessage, plus a _delete flag.
        /// </summary>
        [DispId(4)]
        IMailMessage GetNextMessageEx(bool _delete, IMailClientException mailClientException);

        [DispId(5)]
        IMailMessage[] GetAllNewMessages(bool _delete, IMailClientException mailClientException);

        [DispId(6)]
        int NewMessagesCount();

        [DispId(7)]
        bool Connected { get; }

        [DispId(8)]
        IMailMessage GetNextMessage(IMailClientException mailClientException);

        [DispId(9)]
        void Delete(IMailMessage mm);

        [DispId(10)]
        void AddToLog(string message, LogFileEntryType type);

        [DispId(11)]
        void MarkForDeletion(string uidl, string messageid);

        [DispId(12)]
        long TotalMessagesToDownload { get; }

        [DispId(13)]
        long TotalSizeMessagesToDownload { get; }

        [DispId(14)]
        long DownoadedSizeMessages { get; }

        [DispId(15)]
        void TestConnection();

        /// <summary>
        /// The three IMAP fetches take the same UID and mailbox pair and differ only in what they
        /// return: a parsed message, raw bytes or a string.
        /// </summary>
        [DispId(16)]
        IMailMessage GetMessageImap(int UID, string mailbox);

        [DispId(17)]
        byte[] GetMessageImapRaw(int UID, string mailbox);

        [DispId(18)]
        string GetMessageImapRawString(int UID, string mailbox);

        [DispId(19)]
        int RequestStop { get; set; }

        [DispId(20)]
        byte[] AcceptedCertificate { get; set; }

        [DispId(21)]
        string[] SynchroErrors { get; }

        [DispId(22)]
        void AdditionalLogSize(int val);

        event EventHandler<RequestNewTokenEventArgs> RequestNewToken;
    }
}
