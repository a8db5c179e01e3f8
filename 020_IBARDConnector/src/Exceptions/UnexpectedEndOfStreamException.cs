/*
 * Exception type that adds no state. Its four constructors forward a message, an inner exception
 * or serialization data to the base Exception class.
 */
using System;
using System.Runtime.Serialization;

namespace IBARDConnector.Exceptions
{
	public class UnexpectedEndOfStreamException : Exception
	{
		public UnexpectedEndOfStreamException()
		{
		}
		public UnexpectedEndOfStreamException(string message) : base(message)
		{
		}
		public UnexpectedEndOfStreamException(string message, Exception innerException) : base(message, innerException)
		{
		}
		protected UnexpectedEndOfStreamException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
