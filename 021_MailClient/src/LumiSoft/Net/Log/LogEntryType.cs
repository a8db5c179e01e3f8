using System;

namespace LumiSoft.Net.Log
{
    /// <summary>
    /// Specifies log entry type.
    /// </summary>
    public enum LogEntryType
    {
        /// <summary>
        /// Socket read or client received data.
        /// </summary>
        Read = 0,

        /// <summary>
        /// Socket write or client sent data.
        /// </summary>
        Write = 1,

        /// <summary>
        /// Any text data.
        /// </summary>
        Text = 2,

        /// <summary>
        /// Exception happened.
        /// </summary>
        Exception = 3,
    }
}
