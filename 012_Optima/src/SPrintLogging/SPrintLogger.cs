/*
 * Adapts the printer library's logging interface to a Microsoft.Extensions.Logging logger,
 * forwarding each message unchanged at the matching level: information, warning or error.
 */
using Microsoft.Extensions.Logging;

namespace SPrintLogging
{
    internal class SPrintLogger : Dalnerix.BI.sPrint.Integration.ILogger
    {
        private readonly ILogger _logger;

        public SPrintLogger(ILogger logger)
        {
            _logger = logger;
        }
        public void LogInformation(string message)
        {
            _logger.LogInformation(message);
        }

        public void LogWarning(string message)
        {
            _logger.LogWarning(message);
        }

        public void LogError(string message)
        {
            _logger.LogError(message);
        }
    }
}
