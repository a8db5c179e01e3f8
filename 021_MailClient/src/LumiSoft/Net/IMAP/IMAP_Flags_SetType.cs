namespace LumiSoft.Net.IMAP
{
    /// <summary>
    /// Specifies IMAP "Flag set" operation.
    /// </summary>
    public enum IMAP_Flags_SetType
    {
        /// <summary>
        /// Add flags.
        /// </summary>
        Add = 1,

        /// <summary>
        /// Remove flags.
        /// </summary>
        Remove = 3,

        /// <summary>
        /// Replace all flags.
        /// </summary>
        Replace = 4,
    }
}
