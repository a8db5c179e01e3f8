namespace LumiSoft.Net.IO
{
    /// <summary>
    /// Defines what to do when data max allowed size exceeds. 
    /// </summary>
    public enum SizeExceededAction
    {
        /// <summary>
        /// Error will be thrown to reading method indicating max allowed size exceeded.
        /// </summary>
        ThrowException = 1,

        /// <summary>
        /// Readed data will be junked and error thrown to reading method indicating max allowed size exceeded, remaining data will be readed to end of stream is reached.
        /// </summary>
        /// <remarks>
        /// NOTE: This option is used with POP3/IMAP/NNTP. If data is requested multiple times, 
        /// only first call throws error, other calls will return 0 size read, because we have readed all data till end of POP3/IMAP/NNTP data.
        /// </remarks>
        JunkAndThrowException = 2,
    }
}
