using System;
using System.IO;
using System.Reflection;
using System.Text;
using Common.Logging;
using Common.Logging.Simple;

namespace Dalnerix.SSO.Client.Diagnostics
{
	/// <summary>
	/// prosta implementacja logowania do pliku.
	/// </summary>
	[Obfuscation(Exclude = true)]
	internal class SimpleFileLog : AbstractSimpleLogger
	{
		/// <summary>
		/// streamWriter.
		/// </summary>
		private readonly StreamWriter _streamWriter;
		/// <summary>
		/// ctor.
		/// </summary>
		/// <param name="logName">logName.</param>
		/// <param name="logLevel">logLevel.</param>
		/// <param name="showlevel">showLevel.</param>
		/// <param name="showDateTime">showDateTime.</param>
		/// <param name="showLogName">showLogName.</param>
		/// <param name="dateTimeFormat">dateTimeFormat.</param>
		/// <param name="streamWriter">streamWriter.</param>
		public SimpleFileLog(string logName, LogLevel logLevel, bool showlevel, bool showDateTime, bool showLogName, string dateTimeFormat, StreamWriter streamWriter) : base(logName, logLevel, showlevel, showDateTime, showLogName, dateTimeFormat)
		{
			_streamWriter = streamWriter;
		}
		/// <seealso cref="AbstractSimpleLogger.WriteInternal"/>
		protected override void WriteInternal(LogLevel level, object message, Exception exception)
		{
			// The writer is shared by every logger from one adapter, so locking on it keeps
			// concurrent lines from interleaving.
			lock (_streamWriter)
			{
				var builder = new StringBuilder();
				FormatOutput(builder, level, message, exception);
				_streamWriter.WriteLine(builder.ToString());
				// Flushing after each line means an entry is already in the file if the process
				// stops abruptly.
				_streamWriter.Flush();
			}
		}
	}
}
