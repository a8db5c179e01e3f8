// The logging helper the Apfino integration names as Common.SysUtils: writes an error with the place code the
// caller gives (e.g. "3311") to the program's log.
using System;
using log4net;

namespace Common
{
    public static class SysUtils
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(SysUtils));

        public static void LoggerError(Exception _ex, string _code)
        {
            logger.Error("[" + _code + "] " + (_ex?.Message ?? string.Empty), _ex);
        }
    }
}
