/*
 * RSyncExecutor raises this when the server's error code says two files with the same name cannot
 * be shared to one user. Its constructors add no state and just forward to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace IBARDConnector.Exceptions
{
	public class CannotShareTwoFilesWithEqualNameToOneUserException : Exception
	{
		public CannotShareTwoFilesWithEqualNameToOneUserException()
		{
		}
		public CannotShareTwoFilesWithEqualNameToOneUserException(string message) : base(message)
		{
		}
		public CannotShareTwoFilesWithEqualNameToOneUserException(string message, Exception innerException) : base(message, innerException)
		{
		}
		protected CannotShareTwoFilesWithEqualNameToOneUserException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
