using System;

namespace LumiSoft.Net
{
    /// <summary>
    /// Represents the method that will handle logging.
    /// </summary>
    [Obsolete("Get rid of it.")]
    public delegate void LogEventHandler(Object sender,LumiSoft.Net.Log_EventArgs e);
}
