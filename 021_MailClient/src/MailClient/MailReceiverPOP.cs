/*
 * Receives mail over POP3 for COM callers by filling in MailReceiverBase's overrides with a
 * LumiSoft POP3_Client. CreateClient builds the client once. OpenSessionClient connects and
 * authenticates, retrying USER/PASS after an APOP failure. The first count or size query, or
 * checkHasMoreMessages, loads the list of messages not yet downloaded. Each cycle then advances
 * currEmailID in checkHasMoreMessages, fetches bytes and the sequence number in
 * DownloadNextMessage, fills identifiers in GetMessageID, and clears the download flag and
 * optionally marks deletion in AfterCreateMessage. EndSession disconnects and clears the client
 * and list, so the next session starts fresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security.Cryptography;

using ADODB;
using LumiSoft.Net;
using LumiSoft.Net.Log;
using LumiSoft.Net.Mail;
using LumiSoft.Net.MIME;
using LumiSoft.Net.POP3.Client;
using MailClient.Properties;

namespace MailClient
{
	[ComVisible(true)]
	[ComDefaultInterface(typeof(IMailReceiver))]
	[ClassInterface(ClassInterfaceType.None)]
    [Guid("D2865715-BF20-4d67-879C-A9EFDACCEB4C")]
	public class MailReceiverPOP : MailReceiverBase, IMailReceiver
	{
		/// <summary>
		/// Created lazily by CreateClient and set back to null by EndSession.
		/// </summary>
		POP3_Client pop3;
        /// <summary>
        /// Pending messages, loaded on first use in a session; currEmailID indexes into this list.
        /// </summary>
        List<POP3_ClientMessage> emailsToFetch;
        int currEmailID;
        /// <summary>
        /// Server sequence number of the message just downloaded. AfterCreateMessage uses it for
        /// deletion, and GetMessageID copies it to msg.ID.
        /// </summary>
        int msgID;
        public event EventHandler<RequestNewTokenEventArgs> RequestNewToken;

		/// <summary>
		/// Accepted for the interface but ignored; it always reads 0.
		/// </summary>
		public int RequestStop
		{
			get { return 0; }
			set { }
		}

		public byte[] AcceptedCertificate
		{
			get { return acceptedCertificate; }
			set { acceptedCertificate = value; }
		}
		
		public MailReceiverPOP()
		{
		}

		protected override void CreateClient()
		{
			// An existing client is reused. Its token requests are forwarded to this class's
			// RequestNewToken subscribers.
			if (pop3 == null)
            {
                pop3 = new POP3_Client(m_authMethod);
                pop3.RequestNewToken += Pop3_RequestNewToken;
                pop3.Logger = mailLogger;
            }
		}

        private void Pop3_RequestNewToken(object sender, RequestNewTokenEventArgs e)
        {
            if (RequestNewToken != null)
                RequestNewToken(sender, e);
        }

        /// <summary>
        /// Checks the settings by connecting, authenticating and disconnecting, with a timeout of
        /// 20000 that is set only here. A -ERR reply to an authentication command becomes
        /// AuthenticateUserException naming the server and port; port 995 with SSL reads "995 SSL".
        /// Other errors, and errors from the USER/PASS retry, propagate unchanged.
        /// </summary>
        protected override void ClientTestConnection()
		{
			try
			{
                pop3.ValidateCertificateCallback = ValidateServerCertificate;

				pop3.Timeout = 20000;
				pop3.Connect(m_serv, m_port, m_SSL);

                pop3.Authenticate(m_user, m_pass, true);
				pop3.Disconnect();
			}
			catch (POP3_ClientException ex)
			{
				if (pop3.APOP_Failed)
				{
					// server does not support APOP, try USER/PASS
					pop3.Disconnect();
					pop3.Connect(m_serv, m_port, m_SSL);

					pop3.Authenticate(m_user, m_pass, false);
					pop3.Disconnect();
				}
				else
				{
                    var respEx = ex.ResponseText;
					var statusEx = ex.StatusCode;
					var commEx = ex.SendedCommand;

					if (statusEx.ToUpper() == "-ERR")
					{
						if (commEx.ToUpper() == "APOP" || commEx.ToUpper() == "USER" || commEx.ToUpper() == "PASS" || commEx.ToUpper() == "XOAUTH2")
						{
							string SSLTXT = "";
							if (m_SSL) SSLTXT = " SSL";
							throw new AuthenticateUserException(String.Format(Resources.MailReceiverPop_NiePowiodlaSieKomunikacja, m_serv, m_port + SSLTXT), ex);
						}
					}
					// A bare throw keeps the original stack trace.
					throw;
				}
			}
		}

		protected override void ClientDisconnect()
		{
			pop3.Disconnect();
		}

        /// <summary>
        /// UIDLSupported goes into Authenticate together with the configuration connection string
        /// and table name. It is then overwritten with 1 or 0 from what the server reports, and
        /// returned.
        /// </summary>
        public override int OpenSessionClient(string MailIdTableName,int UIDLSupported)
        {
            try
            {
                pop3.ValidateCertificateCallback = ValidateServerCertificate;

                pop3.Connect(m_serv, m_port, m_SSL);
                pop3.Authenticate(m_user, m_pass, true, ConfigConnectionString, MailIdTableName, UIDLSupported, Mkeid);

                if (!pop3.IsUidlSupported)
                    UIDLSupported = 0;
                else
                    UIDLSupported = 1;
            }
            catch (POP3_ClientException)
            {
                if (pop3.APOP_Failed)
                {
                    // server does not support APOP, try USER/PASS
                    pop3.Disconnect();
                    pop3.Connect(m_serv, m_port, m_SSL);

                    pop3.Authenticate(m_user, m_pass, false, ConfigConnectionString, MailIdTableName,UIDLSupported,Mkeid);
                    if (!pop3.IsUidlSupported)
                        UIDLSupported = 0;
                    else
                        UIDLSupported = 1;
                }
                else
                {
                    throw;
                }
            }
            return UIDLSupported;
        }

        /// <summary>
        /// Reset runs only after a failed session. Disconnect sits in a finally, so it runs even if
        /// Reset throws. The outer finally clears the client and list and closes the log in every
        /// case.
        /// </summary>
        public override void EndSession(bool everythingOK)
        {
            try
            {
                if (pop3 != null)
                {
                    try
                    {
                        if(!everythingOK)
                            pop3.Reset();
                    }
                    finally
                    {
                        pop3.Disconnect();
                    }
                }
            }
            finally
            {
                pop3 = null;
                emailsToFetch = null;
                CloseLogFile();
            }
        }

        /// <summary>
        /// Loads the list on the first call and sets currEmailID to -1, so the first
        /// checkHasMoreMessages lands on index 0.
        /// </summary>
        public override long TotalMessagesToDownload
        {
            get
            {
                if (emailsToFetch == null)
                {
                    downoadedSizeMessages = 0;
                    emailsToFetch = pop3.Messages.GetIsNotDownloadedMessages();
                    currEmailID = -1;
                }

                return emailsToFetch.Count;
            }
        }

        public override long TotalSizeMessagesToDownload
        {
            get
            {
                if (emailsToFetch == null)
                {
                    downoadedSizeMessages = 0;
                    emailsToFetch = pop3.Messages.GetIsNotDownloadedMessages();
                    currEmailID = -1;
                }

                long size = 0;

                foreach (POP3_ClientMessage email in emailsToFetch)
                {
                    size += email.Size;
                }

                // Returns whole kilobytes, truncated: sizes 1000 and 1000 sum to 2000 and give 1.
                return size / 1024;
            }
        }

        /// <summary>
        /// Both steps swallow errors, such as an index outside the list, so recording a failed
        /// message is not interrupted here.
        /// </summary>
        protected override void AfterCreateErrorMessage(IMailMessage msgEx)
        {
            try
            {
                if (emailsToFetch[currEmailID].IsUidlSupported)
                {
                    msgEx.UIDL = emailsToFetch[currEmailID].UID;
                }
            }
            catch { }
            try
            {
                emailsToFetch[currEmailID].SetToDownload(false);
            }
            catch { }
        }

        /// <summary>
        /// Relies on msgID and currEmailID set in the same cycle by checkHasMoreMessages and
        /// DownloadNextMessage.
        /// </summary>
        protected override void AfterCreateMessage(bool delete)
        {
            if (delete)
            {
                pop3.MarkMessageForDeletion(msgID);
            }
            
            emailsToFetch[currEmailID].SetToDownload(false);
        }

        protected override void GetMessageID(Mail_Message mail, IMailMessage msg, string ImapIdentity)
        {
            // Without a Message-ID, the server id becomes the SHA-256 hash of the reparsed header
            // bytes, so identical headers give identical ids.
            if (Net_Utils.IsNullOrEmpty(mail.MessageID))
            {
                Mail_Message mailHead = Mail_Message.ParseFromByte(emailsToFetch[currEmailID].HeaderToByte());
                string hash = Net_Utils.GetHashAsString(SHA256.Create(), mailHead.ToByte(null, null));
                msg.ServerMsgID = hash;
            }
            else
            {
                msg.ServerMsgID = mail.MessageID;
            }
            if (emailsToFetch[currEmailID].IsUidlSupported)
            {
                msg.UIDL = emailsToFetch[currEmailID].UID;
            }
            else
            {
                msg.UIDL = "";
            }
            msg.Size = emailsToFetch[currEmailID].Size;
            // The sequence number stored here is what Delete later marks for deletion.
            msg.ID = msgID;
        }

        protected override byte[] DownloadNextMessage(out string ImapIdentity, out bool isDraft, out bool ImapHeaderOnly)
        {
            msgID = emailsToFetch[currEmailID].SequenceNumber;
            byte[] messageInBytes = emailsToFetch[currEmailID].MessageToByte();
            downoadedSizeMessages += emailsToFetch[currEmailID].Size;

            ImapIdentity = "";
            isDraft = false;
            ImapHeaderOnly = false;
            return messageInBytes;
        }

        /// <summary>
        /// Throws ERR_RECORD_NOT_FOUND when the server has no messages or the index passes the end
        /// of the list. If the list is loaded here, the increment is overridden to 0. With three
        /// pending messages, calls serve indexes 0, 1 and 2, and the fourth call reaches 3 and
        /// throws.
        /// </summary>
        protected override void checkHasMoreMessages()
        {
            if (pop3.Messages.Count==0)
            {
                throw new COMException("No more messages to fetch", ComUtils.ERR_RECORD_NOT_FOUND);
            }

            currEmailID++;

            if (emailsToFetch == null)
            {
                downoadedSizeMessages = 0;
                emailsToFetch = pop3.Messages.GetIsNotDownloadedMessages();
                currEmailID = 0;
            }

            if (currEmailID >= emailsToFetch.Count)
            {
                throw new COMException("No more messages to fetch", ComUtils.ERR_RECORD_NOT_FOUND);
            }
        }

        public override void MarkForDeletion(string uidl, string messageid)
        {
            // Looks up by UIDL first. It falls back to the server-side id when UIDL is unsupported
            // or unknown, and does nothing if neither lookup finds the message.
            if (pop3.Messages.IsUidlSupported)
            {
                POP3_ClientMessage message = pop3.Messages[uidl];
                if(message != null)
                {
                    pop3.MarkMessageForDeletion(message.SequenceNumber);
                    return;
                }
            }
            POP3_ClientMessage message2 = pop3.Messages.GetMessageByServerId(messageid);
            
            if (message2 != null)
            {
                pop3.MarkMessageForDeletion(message2.SequenceNumber);
            }
        }

        public override void Delete(IMailMessage mm)
        {
            pop3.MarkMessageForDeletion(mm.ID);
        }

        public override int NewMessagesCount()
        {
            var newMessages = 0;

            // Skips building the pending list when the mailbox is empty.
            if (pop3.Messages.Count == 0)
                return newMessages;

            return pop3.Messages.GetIsNotDownloadedMessages().Count;
        }

        public override bool Connected
        {
            get
            {
                return pop3.IsConnected;
            }
        }

        /// <summary>
        /// IMAP-only members of IMailReceiver; here they always throw NotSupportedException.
        /// </summary>
        public IMailMessage GetMessageImap(int UID, string mailbox)
        {
            throw new NotSupportedException(Resources.MailReceiverPop_NieprawidlowaMetodaDlaPOP3);
        }

        public byte[] GetMessageImapRaw(int UID, string mailbox)
        {
            throw new NotSupportedException(Resources.MailReceiverPop_NieprawidlowaMetodaDlaPOP3);
        }

        public string GetMessageImapRawString(int UID, string mailbox)
        {
            throw new NotSupportedException(Resources.MailReceiverPop_NieprawidlowaMetodaDlaPOP3);
        }

        public void AdditionalLogSize(int val)
        {
            additionalLogSize = val;
        }
	}
}
