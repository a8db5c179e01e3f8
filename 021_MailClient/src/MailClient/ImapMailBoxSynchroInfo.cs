/*
 * Extends a mailbox with database-side counts and a count of new messages to fetch, and derives
 * from them whether older messages also need syncing.
 */
namespace MailClient
{
	internal class ImapMailBoxSynchroInfo : ImapMailBox
	{
		private long dBuIdNext;
		private long dBmessages;
		private int newMessagesToDownload;


		public long DBuIdNext
		{
			get { return dBuIdNext; }
			set { dBuIdNext = value; }
		}

		public long DBMessages
		{
			get { return dBmessages; }
			set { dBmessages = value; }
		}

		public int NewMessagesToDownload
		{
			get { return newMessagesToDownload; }
			set { newMessagesToDownload = value; }
		}

		public bool SynchroOldMessagesNeed
		{
			get
			{
				// True when Messages minus DBMessages differs from NewMessagesToDownload: 120, 100
				// and 20 give false; 120, 100 and 15 give true.
				return !(this.Messages - this.DBMessages == NewMessagesToDownload);
			}
		}
	}
}
