/*
 * Thrown by ResponseValidator for error code 106, carrying the service's message.
 */
using System;

namespace RestApiClient.Exceptions
{
    public class SsoAccountLockedException : Exception
    {
        public SsoAccountLockedException(string message) : base(message)
        {
        }
    }
}
