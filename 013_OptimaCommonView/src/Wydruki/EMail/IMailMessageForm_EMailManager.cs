/*
 * Exposes an EMailManager as the read-write MailInfo property.
 */
using Optima.Common.Logic.Wydruki;

namespace Optima.Common.View.Wydruki.EMail {
    public interface IMailMessageForm_EMailManager {
        EMailManager MailInfo { get; set; }
    }
}
