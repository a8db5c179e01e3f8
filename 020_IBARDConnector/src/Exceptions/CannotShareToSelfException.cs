/*
 * Public exception that RSyncExecutor raises for the server's CannotShareToSelf error code. Its
 * four constructors only pass their arguments on to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace IBARDConnector.Exceptions
{
	public class CannotShareToSelfException : Exception
	{
		public CannotShareToSelfException()
		{
		}
		public CannotShareToSelfException(string message) : base(message)
		{
		}
		public CannotShareToSelfException(string message, Exception innerException) : base(message, innerException)
		{
		}
		protected CannotShareToSelfException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
