/*
 * Thrown by ResponseValidator for error code 114, carrying the service's message.
 */
using System;

namespace RestApiClient.Exceptions
{
    public class ServerConnectionFailedException : Exception
    {
        public ServerConnectionFailedException(string message) : base(message)
        {
        }
    }
}
