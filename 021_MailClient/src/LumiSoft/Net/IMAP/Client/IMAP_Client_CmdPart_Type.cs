using System;

namespace LumiSoft.Net.IMAP.Client
{
    /// <summary>
    /// IMAP client command argument part type.
    /// </summary>
    internal enum IMAP_Client_CmdPart_Type
    {
        /// <summary>
        /// Constant data.
        /// </summary>
        Constant,

        /// <summary>
        /// String data.
        /// </summary>
        String,
    }
}
