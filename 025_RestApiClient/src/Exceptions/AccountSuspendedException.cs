/*
 * Thrown by ResponseValidator for error code 102, carrying the service's message.
 */
using System;

namespace RestApiClient.Exceptions
{
    public class AccountSuspendedException : Exception
    {
        public AccountSuspendedException(string message) : base(message)
        {
        }
    }
}
