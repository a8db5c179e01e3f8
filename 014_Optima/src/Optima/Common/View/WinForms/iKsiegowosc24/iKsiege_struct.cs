/*
 * Two plain data holders, ThreadData and MessageData, each with public fields that a constructor
 * fills by copying its arguments unchanged; neither type has other behavior or shares state with
 * the other.
 */
namespace Optima.Common.View.WinForms.iKsiegowosc24
{
    /// <summary>
    /// Fields are public and mutable, so callers may change them after construction; the
    /// constructor does no checks, so null strings pass through as given.
    /// </summary>
    public class ThreadData
    {
        public string threadId;
        public string threadSubject;
        public string companyName;
        public string personEMail;
        /// <summary>
        /// createdAt stays a string; nothing here parses or checks it as a date.
        /// </summary>
        public string createdAt;
        public bool Unread;

        public ThreadData(string threadId, string threadSubject, string companyName,
                          string personEMail, string createdAt, bool unread)
        {
            this.threadId = threadId;
            this.threadSubject = threadSubject;
            this.companyName = companyName;
            this.personEMail = personEMail;
            this.createdAt = createdAt;
            this.Unread = unread;
        }
    }


    /// <summary>
    /// MessageData holds no reference to a ThreadData, so callers must group messages themselves.
    /// </summary>
    public class MessageData
    {
        public string authorCompanyName;
        public string authorPersonName;
        public string content;
        public string createdAt;
        public string messageId;
        /// <summary>
        /// attachmentId and attachmentFileName are separate strings; nothing requires both to be
        /// set together.
        /// </summary>
        public string attachmentId;
        public string attachmentFileName;
        public bool withPhoto;

        public bool IsAccountingOffice;

        public MessageData(string authorCompanyName, string authorPersonName,
                          string content, string createdAt, string messageId,
                          string attachmentId, string attachmentFileName,
                          bool withPhoto, bool isAccountingOffice)
        {
            this.authorCompanyName = authorCompanyName;
            this.authorPersonName = authorPersonName;
            this.content = content;
            this.createdAt = createdAt;
            this.messageId = messageId;
            this.attachmentId = attachmentId;
            this.attachmentFileName = attachmentFileName;
            this.withPhoto = withPhoto;
            this.IsAccountingOffice = isAccountingOffice;
        }
    }
}
