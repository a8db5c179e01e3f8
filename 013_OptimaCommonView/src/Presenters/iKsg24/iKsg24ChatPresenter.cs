/*
 * Passes the chat view's mailbox operations straight to the iKsiegowosc24Service in the context's
 * global variables. It lists threads, counts them, reads a thread or an attachment, posts messages
 * with or without an attachment, and closes threads. Every method except GetMailboxThreads calls
 * View.CheckRestartService before using the service, and none of them catches exceptions.
 */
using Optima.Common.View.iKsg24;
using iKsiegowosc24Service;

namespace Optima.Common.View.Presenters.iKsg24
{
    public class iKsg24ChatPresenter : Presenter<IiKsg24ChatView>
    {
        public iKsg24ChatPresenter(IiKsg24ChatView view) 
            : base(view)
        {
            
        }

        /// <summary>
        /// This is the only call that does not run CheckRestartService first. The optional search
        /// and sort values default to null and the client filter to 0, and all are passed on
        /// unchanged.
        /// </summary>
        public MailboxData GetMailboxThreads(int _offset, int _limit, bool _onlyUnread, string _search = null, string _sortType = null, int _forClientId = 0)
        {
            return Context.OptimaAccess.GlobalVariables.iKsiegowosc24Service.GetMailboxThreads(_offset, _limit, _onlyUnread, _search, _sortType, _forClientId);
        }
        public int GetTotalMailboxThreadsCount()
        {
            View.CheckRestartService();
            // Fetches the whole mailbox and returns only its ThreadsCount.
            return Context.OptimaAccess.GlobalVariables.iKsiegowosc24Service.GetMailbox().ThreadsCount;
        }
        public MailboxThreadData GetMailboxThread(string _threadId)
        {
            View.CheckRestartService();
            // The thread id is passed through without checking it.
            return Context.OptimaAccess.GlobalVariables.iKsiegowosc24Service.GetMailboxThread(_threadId);
        }
        public byte[] GetMailboxAttachment(string _attachmentId)
        {
            View.CheckRestartService();
            // Returns the attachment bytes exactly as the service gives them.
            return Context.OptimaAccess.GlobalVariables.iKsiegowosc24Service.GetMailboxAttachment(_attachmentId);
        }
        public void AddNewMailToMailThread(string _threadId, string _message)
        {
            View.CheckRestartService();
            Context.OptimaAccess.GlobalVariables.iKsiegowosc24Service.AddNewMailToMailThread(_threadId, _message);
        }
        public void AddNewMailWithAttachmentToMailThread(string _threadId, string _message, string _attachmentFileName, string _attachmentFileContent, int _attachmentFileSize)
        {
            View.CheckRestartService();
            // Forwards the file name, content string and size as given; nothing here checks that
            // the size matches the content.
            Context.OptimaAccess.GlobalVariables.iKsiegowosc24Service.AddNewMailWithAttachmentToMailThread(_threadId, _message, _attachmentFileName, _attachmentFileContent, _attachmentFileSize);
        }
        public void CloseMailThread(string _threadId)
        {
            View.CheckRestartService();
            // The thread id is forwarded as given.
            Context.OptimaAccess.GlobalVariables.iKsiegowosc24Service.CloseMailThread(_threadId);
        }
    }
}
