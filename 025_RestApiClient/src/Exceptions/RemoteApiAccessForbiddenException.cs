/*
 * Thrown by ResponseValidator for error code 115, carrying the service's message.
 */
using System;

namespace RestApiClient.Exceptions
{
    public class RemoteApiAccessForbiddenException : Exception
    {
        public RemoteApiAccessForbiddenException(string message) : base(message)
        {
        }
    }
}
