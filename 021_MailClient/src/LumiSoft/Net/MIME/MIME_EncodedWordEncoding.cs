namespace LumiSoft.Net.MIME
{
    /// <summary>
    /// Specifies "encoded-word" encoding.
    /// </summary>
    public enum MIME_EncodedWordEncoding
    {
        /// <summary>
        /// Quoted printable encoding.
        /// </summary>
        Q = 0,

        /// <summary>
        /// Base64 encoding.
        /// </summary>
        B = 1,
    }
}
