/*
 * COM-visible contract with a fixed Guid that takes a mail account object plus a sender or
 * receiver, all passed as object.
 */
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.OAuth2
{
    [Guid("C21B544F-CD6D-404F-BAEE-AD1FF4BCB3E9")]
    [ComVisible(true)]
    public interface IOAuth2TokenHandler
    {
        void MailSenderHandleEvents(object kontoEmail, object MailSender);
        void MailReceiverHandleEvents(object kontoEmail, object MailReceiver);
    }
}
