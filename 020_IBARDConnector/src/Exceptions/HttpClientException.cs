using System;
using System.Runtime.Serialization;

namespace IBARDConnector.Exceptions
{
	/// <summary>
	/// Thrown when an HTTP request to the service could not be sent or answered.
	/// </summary>
	public class HttpClientException : Exception
	{
		public HttpClientException()
		{
		}
		public HttpClientException(string message) : base(message)
		{
		}
		public HttpClientException(string message, Exception innerException) : base(message, innerException)
		{
		}
		protected HttpClientException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
