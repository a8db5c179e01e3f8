/*
 * Mutable data holder pairing a message's UID, mailbox and folder ids (source and destination
 * Mflid) with its identity strings, status, and the mailbox's UIDVALIDITY and UIDNEXT. Every
 * property is a plain get/set over its own backing field, with no checks.
 */
namespace MailClient.IMAP {
	class ImapMessageIdentity {
		private long mWDID;
		public long MWDID {
			get { return mWDID; }
			set { mWDID = value; }
		}
		private long uID;
		public long UID {
			get { return uID; }
			set { uID = value; }
		}
		private string mailBox;
		public string MailBox {
			get { return mailBox; }
			set { mailBox = value; }
		}
		private int mflid;
		public int Mflid {
			get { return mflid; }
			set { mflid = value; }
		}
		private int mflidDestination;
		public int MflidDestination {
			get { return mflidDestination; }
			set { mflidDestination = value; }
		}
		private string imapIdentity;
		public string ImapIdentity {
			get { return imapIdentity; }
			set { imapIdentity = value; }
		}
		private string messageId;
		public string MessageId {
			get { return messageId; }
			set { messageId = value; }
		}
		private int status;
		public int Status {
			get { return status; }
			set { status = value; }
		}

		/// <summary>
		/// These record the folder state the UID was read under, since a UID only has meaning
		/// together with its mailbox's UIDVALIDITY.
		/// </summary>
		private long mailBoxUidVal;
		public long MailBoxUidVal {
			get { return mailBoxUidVal; }
			set { mailBoxUidVal = value; }
		}
		private long mailBoxUidNext;
		public long MailBoxUidNext {
			get { return mailBoxUidNext; }
			set { mailBoxUidNext = value; }
		}
	}
}
