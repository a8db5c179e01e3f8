/*
 * Exception type with the four usual constructors, each passing its arguments to Exception.
 * APIResponseCodes holds a matching ServiceSuspended code, 301.
 */
using System;
using System.Runtime.Serialization;

namespace IBARDConnector.Exceptions
{
	public class ServiceSuspendedException : Exception
	{
		public ServiceSuspendedException()
		{
		}
		public ServiceSuspendedException(string message) : base(message)
		{
		}
		public ServiceSuspendedException(string message, Exception innerException) : base(message, innerException)
		{
		}
		protected ServiceSuspendedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

	}
}
