/*
 * COM-visible dual interface for composing and sending a message. Setters and Add/Clear pairs
 * build up the sender, recipients, body, attachments, priority and reply headers. Recipients can
 * be added one at a time or parsed from an address list string. Send and SendRaw deliver the
 * message and return a MailClientException as their result.
 */
using System;
using System.Runtime.InteropServices;

namespace MailClient
{
    #region INTERFACE DEFINITIONS
    /// <summary>
    /// Late-bound COM callers bind to these DispId numbers, so existing ids must keep their values
    /// when members are added or reordered.
    /// </summary>
    [ComVisible(true), Guid("9A38E15E-7AF4-41ea-8336-F8AA4D16BC17")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMailSender
    {
        /// <summary>
        /// Takes the same connection fields as IMailReceiver.SetCredentials, with
        /// configConnectionString in place of the mail-id connection string and one extra int
        /// argument, Civ.
        /// </summary>
        [DispId(1)]
        void SetCredentials(string user, string password, string server, int port, int useSSL, int authMethod, string configConnectionString, int mkeid, int Civ);

        [DispId(2)]
        void SetFrom(string address, string displayName);

        /// <summary>
        /// Each recipient list (To, Cc, Bcc) has an Add call taking one address with its display
        /// name and a matching Clear call; the ParseAddresses members further down take a whole
        /// address string instead.
        /// </summary>
        [DispId(3)]
        void AddTo(string address, string displayName);

        [DispId(4)]
        void ClearTo();

        [DispId(5)]
        void AddCc(string address, string displayName);

        [DispId(6)]
        void ClearCc();

        [DispId(7)]
        void AddBcc(string address, string displayName);

        [DispId(8)]
        void ClearBcc();

        [DispId(9)]
        void SetBody(string body, BodyType bt);

        [DispId(10)]
        void AddAttachment(string fileName);

        [DispId(11)]
        void ClearAttachments();

        [DispId(12)]
        void SetPriority(Priority prio);

        [DispId(13)]
        void SetSender(string sender, string displayName);

        [DispId(14)]
        void SetSubject(string subject);

        /// <summary>
        /// The outcome comes back as a returned MailClientException object. SendRaw instead takes a
        /// complete message text and also hands back a signature string through its out parameter.
        /// </summary>
        [DispId(15)]
        MailClientException Send();

        [DispId(16)]
        void AddRequestReceipt(string returnReceiptAddress);

        [DispId(17)]
        void SetReplyTo(string address, string displayName);

        [DispId(18)]
        void AddReferences(string msgUID);

        [DispId(19)]
        void SetInReplyTo(string msgUID);

        [DispId(20)]
        void ParseAddressesTo(string addresses);

        [DispId(21)]
        void ParseAddressesCc(string addresses);

        [DispId(22)]
        void ParseAddressesBcc(string addresses);

        [DispId(23)]
        void AddLinkedResourceToBody(string fileName, string contentID, string contentType);

        [DispId(24)]
        void SetTimeout(int timeout);

        [DispId(25)]
        void AddToLog(string message, LogFileEntryType type);

        [DispId(26)]
        string GenerateMessageID();

        [DispId(27)]
        void SetCertificate(string fingerpr);

        [DispId(28)]
        MailClientException SendRaw(string mail, out string signature);

        [DispId(30)]
        void TestConnection();

        [DispId(31)]
        string GenerujMSG();
        [DispId(32)]
        byte[] AcceptedCertificate
        {
            get;
            set;
        }
        [DispId(33)]
        string RefreshDateHeader(string mail);
        [DispId(34)]
        void ParseAddressesFrom(string addresses);
        [DispId(35)]
        void ParseAddressesReplyTo(string address);
        [DispId(36)]
        void AdditionalLogSize(int val);
        [DispId(37)]
        int AuthGetStrongestMethodId(int excludeOAuth2);

        event EventHandler<RequestNewTokenEventArgs> RequestNewToken;
    }
    #endregion
}
