/*
 * Adapts a log4net logger to the sPrint integration ILogger interface, passing each error,
 * information and warning message unchanged to the matching log4net level.
 */
using Dalnerix.BI.sPrint.Integration;
using log4net;

namespace Logging
{
    internal class Log4NetSPrintLogger : ILogger
    {
        private log4net.ILog _log;
        public Log4NetSPrintLogger(log4net.ILog logger)
        {
            _log = logger;
        }
        public void LogError(string message)
        {
            _log.Error(message);
        }

        public void LogInformation(string message)
        {
            _log.Info(message);
        }

        public void LogWarning(string message)
        {
            _log.Warn(message);
        }
    }
}
