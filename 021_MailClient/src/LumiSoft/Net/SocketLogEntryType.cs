using System;

namespace LumiSoft.Net
{
    /// <summary>
    /// Logging data entyr type.
    /// </summary>
    [Obsolete("Get rid of it.")]
    public enum SocketLogEntryType
    {
        /// <summary>
        /// Entry logs socket read data.
        /// </summary>
        ReadFromRemoteEP = 0,

        /// <summary>
        /// Entry logs socket send data.
        /// </summary>
        SendToRemoteEP = 1,

        /// <summary>
        /// Entry contains custom text data.
        /// </summary>
        FreeText = 2,
    }
}
