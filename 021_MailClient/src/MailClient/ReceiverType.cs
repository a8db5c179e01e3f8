using System.Runtime.InteropServices;

namespace MailClient
{
    /// <summary>
    /// Specifies recipient type.
    /// </summary>
    [ComVisible(true)]
    public enum ReceiverType
    {
        /// <summary>
        /// 'To' recipient.
        /// </summary>
        To = 0,

        /// <summary>
        /// 'Cc' recipient.
        /// </summary>
        Cc = 1,

        /// <summary>
        /// 'Bcc' recipient.
        /// </summary>
        Bcc = 2,
    }
}
