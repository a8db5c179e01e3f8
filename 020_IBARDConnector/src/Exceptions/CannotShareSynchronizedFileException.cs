/*
 * Internal exception that RSyncExecutor throws when the server reports the
 * CannotShareSynchronizedFile error code. Its constructors only forward a message, an inner
 * exception or serialization data to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace IBARDConnector.Exceptions
{
    class CannotShareSynchronizedFileException : Exception
    {
		public CannotShareSynchronizedFileException()
		{
		}
		public CannotShareSynchronizedFileException(string message) : base(message)
		{
		}
		public CannotShareSynchronizedFileException(string message, Exception innerException) : base(message, innerException)
		{
		}
		protected CannotShareSynchronizedFileException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
