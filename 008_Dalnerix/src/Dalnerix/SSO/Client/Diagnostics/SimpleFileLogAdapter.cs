/*
 * Adds file logging to Common.Logging. The adapter opens one StreamWriter in UTF-8 append mode
 * when it is constructed and hands that same writer to every SimpleFileLog that CreateLogger
 * makes. SimpleFileLog locks on the shared writer and flushes after each line, so loggers with
 * different names write whole lines into one file.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using App.Strings;
using Common.Logging;
using Common.Logging.Configuration;
using Common.Logging.Simple;

namespace Dalnerix.SSO.Client.Diagnostics
{
	/// <summary>
	/// simple file logger adapter.
	/// </summary>
	[Obfuscation(Exclude = true)]
	public class SimpleFileLogAdapter : AbstractSimpleLoggerFactoryAdapter
	{
		/// <summary>
		/// streamWriter.
		/// </summary>
		private readonly StreamWriter _streamWriter;
		/// <summary>
		/// ctor.
		/// </summary>
		/// <param name="properties">properties.</param>
		public SimpleFileLogAdapter(NameValueCollection properties) : base(properties)
		{
			// Only the first value under the decoded key is used as the file path. A missing key,
			// an empty list or an empty first value throws ArgumentNullException naming that key.
			var fileName = properties.GetValues(StringDecoder.GetString40());
			if (fileName == null || fileName.Length == 0 || string.IsNullOrEmpty(fileName[0]))
			{
				throw new ArgumentNullException(StringDecoder.GetString40());
			}
			var file = fileName[0];
			_streamWriter = new StreamWriter(file, true, Encoding.UTF8);
		}
		/// <summary>
		/// ctor.
		/// </summary>
		/// <param name="level">level.</param>
		/// <param name="showDateTime">showDateTime.</param>
		/// <param name="showLogName">showLogName.</param>
		/// <param name="showLevel">showLevel.</param>
		/// <param name="dateTimeFormat">dateTimeFormat.</param>
		/// <param name="fileName">fileName.</param>
		public SimpleFileLogAdapter(LogLevel level, bool showDateTime, bool showLogName, bool showLevel, string dateTimeFormat, string fileName) : base(level, showDateTime, showLogName, showLevel, dateTimeFormat)
		{
			// Here fileName is not checked first, so a null or empty name fails inside the
			// StreamWriter constructor instead.
			_streamWriter = new StreamWriter(fileName, true, Encoding.UTF8);
		}
		/// <seealso cref="AbstractSimpleLoggerFactoryAdapter.CreateLogger"/>
		protected override ILog CreateLogger(string name, LogLevel level, bool showLevel, bool showDateTime, bool showLogName, string dateTimeFormat)
		{
			return new SimpleFileLog(name, level, showLevel, showDateTime, showLogName, dateTimeFormat, _streamWriter);
		}
	}
}
