/*
 * RSyncExecutor raises this for the InvalidFilePathOrFileIsOpenedExclusively error code, so it
 * covers both a bad path and a file opened exclusively.
 */
using System;
using System.Runtime.Serialization;

namespace IBARDConnector.Exceptions
{
	public class FileAccesDeniedException : Exception
	{
		public FileAccesDeniedException()
		{
		}
		public FileAccesDeniedException(string message) : base(message)
		{
		}
		public FileAccesDeniedException(string message, Exception innerException) : base(message, innerException)
		{
		}
		protected FileAccesDeniedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
