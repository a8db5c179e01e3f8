/*
 * RSyncExecutor raises this for the server's AccessDenied error code, so its name differs from the
 * code it stands for. Its constructors only forward to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace IBARDConnector.Exceptions
{
	public class OperationNotPermittedException : Exception
	{
		public OperationNotPermittedException()
		{
		}
		public OperationNotPermittedException(string message) : base(message)
		{
		}
		public OperationNotPermittedException(string message, Exception innerException) : base(message, innerException)
		{
		}
		protected OperationNotPermittedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
