/*
 * RSyncExecutor raises this for the server's NotEnoughSpace error code. Its constructors forward a
 * message, an inner exception or serialization data to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace IBARDConnector.Exceptions
{
	public class NotEnoughSpaceException : Exception
	{
		public NotEnoughSpaceException()
		{
		}
		public NotEnoughSpaceException(string message) : base(message)
		{
		}
		public NotEnoughSpaceException(string message, Exception innerException) : base(message, innerException)
		{
		}
		protected NotEnoughSpaceException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
