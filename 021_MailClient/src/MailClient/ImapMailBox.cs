/*
 * Holds one mail folder as seen on an IMAP server together with its local counterpart: server
 * path, hierarchy separator, UID validity and next UID, message count, and flags kept as 0/1
 * integers. Several properties are derived from these fields rather than stored, so the flags must
 * be set before DisplayName, IconId or CanSelect are read.
 */
namespace MailClient
{
    [System.Diagnostics.DebuggerDisplay("MFLID={MFLID}, serverPath={ServerPath}, UIdValidity={UIdValidity}, Name={Name}, Matched={Matched} ")]
    public class ImapMailBox
    {
        public int MFLID { get { return mLFID; } set { mLFID = value; } }
        public int MFLNID { get { return mLFNID; } set { mLFNID = value; } }
        public virtual int Subscribe { get { return subscribe; } set { subscribe = value; } }
        /// <summary>
        /// Setting SubscribeDB also overwrites Subscribe, but setting Subscribe leaves SubscribeDB
        /// alone, so the two differ only after Subscribe has been changed on its own.
        /// </summary>
        public int SubscribeDB
        {
            get
            {
                return subscribeDB;
            }
            set
            {
                subscribeDB = value;
                subscribe = value;
            }
        }
        public int HeadersOnly { get { return headersOnly; } set { headersOnly = value; } }
        public int NoSelect { get { return noSelect; } set { noSelect = value; } }
        public int Systemowy { get { return systemowy; } set { systemowy = value; } }
        public string ServerPath { get { return serverPath; } set { serverPath = value; } }
        public char Separator { get { return separator; } set { separator = value; } }
        public long UIdValidity { get { return uIdValidity; } set { uIdValidity = value; } }
        public long UIdNext { get { return uIdNext; } set { uIdNext = value; } }
        public long Messages { get { return messages; } set { messages = value; } }
        public string Name { get { return localName; } set { localName = value; } }
        public string DisplayName
        {
            get
            {
                // Subscribed or non-selectable folders show the bare name. Otherwise a resource
                // suffix is appended: the local one when MFLID is positive or Systemowy is 1, else
                // the server one. The setter writes the same field as Name, with no suffix.
                if (subscribe == 1 || noSelect == 1) return localName;
                else if (MFLID > 0 || Systemowy == 1) return localName + MailClient.Properties.Resources.ImapMailbox_FolderLokalny;
                else return localName + MailClient.Properties.Resources.ImapMailbox_FolderSerwerowy;

            }
            set { localName = value; }
        }
        public int IconId
        {
            get
            {
                // Only folders with Systemowy set to 1 take their icon from MailBoxType; all
                // others use 0.
                if (Systemowy == 1)
                    return mailBoxType;
                else
                    return 0;
            }
        }
        public int MailBoxType { get { return mailBoxType; } set { mailBoxType = value; } }
        public string[] Attributes { get { return attributes; } set { attributes = value; } }
        public bool Matched { get { return matched; } set { matched = value; } }
        /// <summary>
        /// Inverse view of NoSelect: true exactly when noSelect is 0, and setting it writes 0 or 1.
        /// </summary>
        public bool CanSelect { get { return noSelect == 0; } set { if (value) noSelect = 0; else noSelect = 1; } }
        public MailboxAction Action { get { return action; } set { action = value; } }

        private string serverPath = "";
        private string localName = "";

        private int mLFID;
        private int mLFNID;

        private int subscribe = 0;
        private int subscribeDB = 0;
        private int headersOnly = 0;
        private int noSelect = 0;
        private int systemowy = 0;

        private char separator;
        private long uIdValidity = 0;
        private long uIdNext = 0;
        private long messages = 0;
        private int mailBoxType;
        private string[] attributes;
        private bool matched;
        private MailboxAction action;
    }
}
