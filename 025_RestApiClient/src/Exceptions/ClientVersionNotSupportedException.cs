/*
 * Thrown by ResponseValidator for error code 108, carrying the service's message.
 */
using System;

namespace RestApiClient.Exceptions
{
    public class ClientVersionNotSupportedException : Exception
    {
        public ClientVersionNotSupportedException(string message) : base(message)
        {
        }
    }
}
