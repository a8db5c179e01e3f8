using System;
using System.Runtime.Serialization;

namespace IBARDConnector.Exceptions
{
	/// <summary>
	/// Thrown when the service is not available for the account or the address.
	/// </summary>
	public class ServiceNotFoundException : Exception
	{
		public ServiceNotFoundException()
		{
		}
		public ServiceNotFoundException(string message) : base(message)
		{
		}
		public ServiceNotFoundException(string message, Exception innerException) : base(message, innerException)
		{
		}
		protected ServiceNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
