/*
 * Thrown by ResponseValidator for error code 107, carrying the service's message.
 */
using System;

namespace RestApiClient.Exceptions
{
    public class TokenNotFoundException : Exception
    {
        public TokenNotFoundException(string message) : base(message)
        {
        }
    }
}
