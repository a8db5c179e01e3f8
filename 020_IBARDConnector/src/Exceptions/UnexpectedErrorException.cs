using System;
using System.Runtime.Serialization;

namespace IBARDConnector.Exceptions
{
	/// <summary>
	/// Thrown for a failure the connector has no specific exception for.
	/// </summary>
	public class UnexpectedErrorException : Exception
	{
		public UnexpectedErrorException()
		{
		}
		public UnexpectedErrorException(string message) : base(message)
		{
		}
		public UnexpectedErrorException(string message, Exception innerException) : base(message, innerException)
		{
		}
		protected UnexpectedErrorException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
