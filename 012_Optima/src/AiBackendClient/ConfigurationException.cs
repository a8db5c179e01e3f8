/*
 * An internal exception type that carries a message and, optionally, the exception that caused it.
 */
using System;

namespace AiBackendClient
{
	internal sealed class ConfigurationException : Exception
	{
		public ConfigurationException(string message) : base(message)
		{
		}

		public ConfigurationException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
