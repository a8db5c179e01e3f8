using System;

namespace LumiSoft.Net.SMTP
{
    /// <summary>
    /// Specifies what type of DSN(delivery status notifications) to return.
    /// </summary>
    [Flags]
    public enum SMTP_DSN_Notify
    {
        /// <summary>
        /// Not specified.
        /// </summary>
        NotSpecified = 0,

        /// <summary>
        /// DSN should never returned.
        /// </summary>
        Never = 255,
        
        /// <summary>
        /// Notify on succes.
        /// </summary>
        Success = 2,

        /// <summary>
        /// Notify on failure.
        /// </summary>
        Failure = 4,

        /// <summary>
        /// Notify on delay.
        /// </summary>
        Delay = 8,
    }
}
