/*
 * RSyncExecutor raises this when the server answers with the FileNotFound error code. It is
 * distinct from System.IO.FileNotFoundException, which the uploader lets pass unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace IBARDConnector.Exceptions
{
	public class FileNotFoundOnStorageException : Exception
    {
		public FileNotFoundOnStorageException()
		{
		}
		public FileNotFoundOnStorageException(string message) : base(message)
		{
		}
		public FileNotFoundOnStorageException(string message, Exception innerException) : base(message, innerException)
		{
		}
		protected FileNotFoundOnStorageException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
