namespace LumiSoft.Net.IMAP
{
    /// <summary>
    /// Specifies that how IMAP server encodes mailbox names.
    /// </summary>
    public enum IMAP_Mailbox_Encoding
    {
        /// <summary>
        /// No encoding, 8bit names in ASCII.
        /// </summary>
        None,

        /// <summary>
        /// Modified UTF-7. RFC 3501 5.1.3.
        /// </summary>
        ImapUtf7,

        /// <summary>
        /// UTF-8 encoding.
        /// </summary>
        ImapUtf8,
    }
}
