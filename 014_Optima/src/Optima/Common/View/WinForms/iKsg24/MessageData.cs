/*
 * Holds one message's values in public fields. The constructor copies each of its nine arguments
 * into the field of the same name, without checking or converting them, so null or empty strings
 * are kept as given.
 */
namespace Optima.Common.View.WinForms.iKsg24
{
    public class MessageData
    {
        public string authorCompanyName;
        public string authorPersonName;

        public string content;

        /// <summary>
        /// Kept as a string: nothing here parses or checks the date text, so whatever format the
        /// caller passes is stored unchanged.
        /// </summary>
        public string createdAt;

        public string messageId;

        public string attachmentId;
        public string attachmentFileName;

        public bool withPhoto;
        public bool IsAccountingOffice;


        public MessageData (string authorCompanyName, string authorPersonName,
                            string content,
                            string createdAt,
                            string messageId,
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

            // The lowercase isAccountingOffice parameter is stored in the capitalised
            // IsAccountingOffice field, which callers must use when reading it.
            this.IsAccountingOffice = isAccountingOffice;
        }
    }
}
