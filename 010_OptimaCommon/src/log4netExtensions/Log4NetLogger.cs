/*
 * Adapts a log4net ILog to the Microsoft.Extensions.Logging ILogger interface, mapping each
 * LogLevel onto a log4net level and scopes onto the log4net logical-thread NDC stack. Log checks
 * IsEnabled first, so the formatter runs only for enabled levels.
 */
using System;
using Microsoft.Extensions.Logging;
using log4net;

namespace Optima.Common.log4netExtensions
{
    public class Log4NetLogger : ILogger
    {
        private readonly ILog _logger;

        public Log4NetLogger(ILog logger)
        {
            _logger = logger;
        }

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            if (!IsEnabled(logLevel))
            {
                return;
            }

            // The formatted text and the exception go to log4net as separate arguments.
            var message = formatter(state, exception);

            switch (logLevel) 
            { 
                // log4net has no trace level, so Trace is written as Debug and is enabled exactly
                // when Debug is.
                case LogLevel.Trace:
                case LogLevel.Debug: 
                    _logger.Debug(message, exception);
                    break; 
                case LogLevel.Information: 
                    _logger.Info(message, exception); 
                    break; 
                case LogLevel.Warning: 
                    _logger.Warn(message, exception); 
                    break; 
                case LogLevel.Error: 
                    _logger.Error(message, exception); 
                    break; 
                case LogLevel.Critical: 
                    _logger.Fatal(message, exception); 
                    break; 
                default: 
                    throw new NotSupportedException(); 
            } 
        }

        public bool IsEnabled(LogLevel logLevel)
        {
            switch (logLevel)
            {
                case LogLevel.Trace:
                    return _logger.IsDebugEnabled;
                case LogLevel.Debug:
                    return _logger.IsDebugEnabled;
                case LogLevel.Information:
                    return _logger.IsInfoEnabled;
                case LogLevel.Warning:
                    return _logger.IsWarnEnabled;
                case LogLevel.Error:
                    return _logger.IsErrorEnabled;
                case LogLevel.Critical:
                    return _logger.IsFatalEnabled;
                default:
                    // LogLevel.None and any undefined value report disabled, so Log returns before
                    // reaching its switch.
                    return false;
            }
        }

        public IDisposable BeginScope<TState>(TState state)
        {
            if (state == null)
            {
                return NullScope.Instance;
            }

            // Pushes the state's text onto the "NDC" stack of the logical thread context;
            // disposing the returned object pops it, ending the scope.
            return LogicalThreadContext.Stacks["NDC"].Push(state.ToString());
        }

        /// <summary>
        /// No-op scope returned for null state, shared as a single instance.
        /// </summary>
        private sealed class NullScope : IDisposable
        {
            public static readonly NullScope Instance = new NullScope();

            private NullScope()
            {
            }

            public void Dispose()
            {
            }
        }
    }
}
