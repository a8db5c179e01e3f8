/*
 * Internal exception marked Serializable, with the usual constructors forwarding to Exception. The
 * protected constructor rebuilds it from serialization data.
 */
using System;
using System.Runtime.Serialization;

namespace IBARDConnector.Exceptions
{
    [Serializable]
    class ShareAlreadyExistsException : Exception
    {
		public ShareAlreadyExistsException()
		{
		}
		public ShareAlreadyExistsException(string message) : base(message)
		{
		}
		public ShareAlreadyExistsException(string message, Exception innerException) : base(message, innerException)
		{
		}
		protected ShareAlreadyExistsException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
