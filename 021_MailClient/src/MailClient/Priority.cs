using System.Runtime.InteropServices;

namespace MailClient
{
    /// <summary>
    /// Specifies message priority.
    /// </summary>
    [ComVisible(true)]
    public enum Priority
    {
        /// <summary>
        /// Normal priority.
        /// </summary>
        Normal = 0,

        /// <summary>
        /// Low priority.
        /// </summary>
        Low = 1,

        /// <summary>
        /// High priority.
        /// </summary>
        High = 2,
    }
}
