/*
 * Thrown by ResponseValidator for error code 101, carrying the service's message.
 */
using System;

namespace RestApiClient.Exceptions
{
    public class AccountExpiredException : Exception
    {
        public AccountExpiredException(string message) : base(message)
        {
        }
    }
}
