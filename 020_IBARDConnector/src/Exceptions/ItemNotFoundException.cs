using System;
using System.Runtime.Serialization;

namespace IBARDConnector.Exceptions
{
	/// <summary>
	/// Thrown when the public API reports that the requested item does not exist.
	/// </summary>
	public class ItemNotFoundException : Exception
	{
		public ItemNotFoundException()
		{
		}
		public ItemNotFoundException(string message) : base(message)
		{
		}
		public ItemNotFoundException(string message, Exception innerException) : base(message, innerException)
		{
		}
		protected ItemNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
