/*
 * Holds one thread's values in public fields. The constructor fills them one-to-one from its six
 * arguments with no validation, so null or empty strings are kept.
 */
namespace Optima.Common.View.WinForms.iKsg24
{
    public class ThreadData
    {
        public string threadId;
        public string threadSubject;

        public string companyName;
        public string personEMail;

        public string createdAt;

        public bool Unread;


        public ThreadData(string threadId, string threadSubject,
                        string companyName, string personEMail,
                        string createdAt,
                        bool unread)
        {
            this.threadId = threadId;
            this.threadSubject = threadSubject;

            this.companyName = companyName;
            this.personEMail = personEMail;

            this.createdAt = createdAt;

            // The unread parameter is stored in the capitalised Unread field; like every field
            // here, it stays writable after construction.
            this.Unread = unread;
        }

    }
}
