/*
 * Thrown by ResponseValidator for error code 103, carrying the service's message.
 */
using System;

namespace RestApiClient.Exceptions
{
    public class ServiceFoundException : Exception
    {
        public ServiceFoundException(string message) : base(message)
        {
        }
    }
}
