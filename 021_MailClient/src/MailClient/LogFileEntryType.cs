using System.Runtime.InteropServices;

namespace MailClient
{
    /// <summary>
    /// Specifies log file entry type.
    /// </summary>
    [ComVisible(true)]
    public enum LogFileEntryType
    {
        /// <summary>
        /// Information.
        /// </summary>
        Info = 1,

        /// <summary>
        /// Warning.
        /// </summary>
        Warning = 2,

        /// <summary>
        /// Error.
        /// </summary>
        Error = 3,
    }
}
