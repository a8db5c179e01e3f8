namespace LumiSoft.Net.SMTP
{
    /// <summary>
    /// Specifies what to return in DSN messages what are sent to sender indication delivery status.
    /// </summary>
    public enum SMTP_DSN_Ret
    {
        /// <summary>
        /// Not specified.
        /// </summary>
        NotSpecified = 0,

        /// <summary>
        /// Return full message sent to recipient.	
        /// </summary>
        FullMessage = 1,

        /// <summary>
        /// Return message headers only.
        /// </summary>
        Headers = 3,
    }
}
