/*
 * Thrown by ResponseValidator for error code 112, carrying the service's message.
 */
using System;

namespace RestApiClient.Exceptions
{
    public class SessionLimitExceededException : Exception
    {
        public SessionLimitExceededException(string message) : base(message)
        {
        }
    }
}
