using System;

namespace MailClient
{
    /// <summary>
    /// This Enum represents mail messages storing order.
    /// </summary>
    internal enum MessagesOrder
    {
        /// <summary>
        /// Specifies that first message in list is newest message.
        /// </summary>
        FirstMessageIsNewest = 0,

        /// <summary>
        /// Specifies that last message in list is newest message.
        /// </summary>
        LastMessageIsNewest = 1,

        /// <summary>
        /// Storing order is unknown.
        /// </summary>
        Unknwon = 2,
    }
}
