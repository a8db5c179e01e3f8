/*
 * Hands out one Log4NetLogger per category name, wrapping the log4net logger of the same name and
 * caching it in a concurrent dictionary.
 */
using System.Collections.Concurrent;
using Microsoft.Extensions.Logging;
using log4net;

namespace Optima.Common.log4netExtensions
{
    public class Log4NetLoggerProvider : ILoggerProvider
    {
        private readonly ConcurrentDictionary<string, ILogger> _loggers;

        public ILogger CreateLogger(string categoryName)
        {
            if (!_loggers.ContainsKey(categoryName))
            {
                var logger = new Log4NetLogger(LogManager.GetLogger(categoryName));
                // If another thread added the category first, TryAdd fails and both callers
                // receive the stored logger from the indexer.
                _loggers.TryAdd(categoryName, logger);
            }

            return _loggers[categoryName];
        }

        public void Dispose()
        {
            
        }

        public Log4NetLoggerProvider()
        {
            _loggers = new ConcurrentDictionary<string, ILogger>();
        }
    }
}
