namespace LumiSoft.Net.IMAP.Server
{
    /// <summary>
    /// IMAP fetch response data types.
    /// </summary>
    public enum IMAP_Fetch_DataType
    {
        /// <summary>
        /// Message headers.
        /// </summary>
        MessageHeader = 1,

        /// <summary>
        /// Full message. Headers and body.
        /// </summary>
        FullMessage = 2,

        /// <summary>
        /// Message structure.
        /// </summary>
        MessageStructure = 3,
    }
}
