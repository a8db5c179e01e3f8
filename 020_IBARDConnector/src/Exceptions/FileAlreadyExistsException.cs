using System;
using System.Runtime.Serialization;

namespace IBARDConnector.Exceptions
{
	/// <summary>
	/// Thrown when the server reports that a file of that name already exists.
	/// </summary>
	public class FileAlreadyExistsException : Exception
	{
		public FileAlreadyExistsException()
		{
		}
		public FileAlreadyExistsException(string message) : base(message)
		{
		}
		public FileAlreadyExistsException(string message, Exception innerException) : base(message, innerException)
		{
		}
		protected FileAlreadyExistsException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
