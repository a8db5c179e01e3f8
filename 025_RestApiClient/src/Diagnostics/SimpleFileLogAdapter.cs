/*
 * Logger factory for Common.Logging that opens one UTF-8 file in append mode and hands the same
 * writer to every logger it creates, so all log names end up in that one file.
 */
using System;
using System.IO;
using System.Text;
using Common.Logging;
using Common.Logging.Configuration;
using Common.Logging.Simple;

namespace RestApiClient.Diagnostics
{
    public class SimpleFileLogAdapter : AbstractSimpleLoggerFactoryAdapter
    {
        private readonly StreamWriter _streamWriter;

        public SimpleFileLogAdapter(NameValueCollection properties) : base(properties)
        {
            string[] property = properties.GetValues("FileName");

            // The FileName setting is required: when it is missing or empty the adapter throws
            // ArgumentNullException, and only its first value is used.
            if (property == null || property.Length == 0 || string.IsNullOrEmpty(property[0]))
            {
                throw new ArgumentNullException("FileName");
            }

            _streamWriter = new StreamWriter(property[0], true, Encoding.UTF8);
        }

        public SimpleFileLogAdapter(LogLevel level, bool showDateTime, bool showLogName, bool showLevel, string dateTimeFormat, string fileName) : base(level, showDateTime, showLogName, showLevel, dateTimeFormat)
        {
            _streamWriter = new StreamWriter(fileName, true, Encoding.UTF8);
        }

        protected override ILog CreateLogger(string name, LogLevel level, bool showLevel, bool showDateTime, bool showLogName, string dateTimeFormat)
        {
            return new SimpleFileLog(name, level, showLevel, showDateTime, showLogName, dateTimeFormat, _streamWriter);
        }
    }
}
