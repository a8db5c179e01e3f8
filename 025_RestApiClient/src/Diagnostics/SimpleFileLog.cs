/*
 * Common.Logging logger that formats each entry with the base class's FormatOutput and appends it
 * as one line to a StreamWriter shared with other loggers.
 */
using System;
using System.IO;
using Common.Logging;
using Common.Logging.Simple;

namespace RestApiClient.Diagnostics
{
    internal class SimpleFileLog : AbstractSimpleLogger
    {
        private readonly StreamWriter _streamWriter;

        public SimpleFileLog(string logName, LogLevel logLevel, bool showlevel, bool showDateTime, bool showLogName, string dateTimeFormat, StreamWriter streamWriter) : base(logName, logLevel, showlevel, showDateTime, showLogName, dateTimeFormat)
        {
            _streamWriter = streamWriter;
        }

        protected override void WriteInternal(LogLevel level, object message, Exception exception)
        {
            // Locking the shared writer keeps lines from different loggers and threads whole; the
            // flush puts each entry on disk at once.
            lock (_streamWriter)
            {
                var stringBuilder = new System.Text.StringBuilder();
                FormatOutput(stringBuilder, level, message, exception);
                _streamWriter.WriteLine(stringBuilder.ToString());
                _streamWriter.Flush();
            }
        }
    }
}
