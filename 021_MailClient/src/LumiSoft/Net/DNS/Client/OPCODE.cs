using System;

namespace LumiSoft.Net.DNS.Client
{
    /// <summary>
    /// OPCODE.
    /// </summary>
    internal enum OPCODE
    {
        /// <summary>
        /// Implicit value 0, the DNS query opcode. Values follow declaration order, so inserting a
        /// member shifts STATUS.
        /// </summary>
        QUERY,

        /// <summary>
        /// Obsolete.
        /// </summary>
        IQUERY,

        STATUS,
    }
}
