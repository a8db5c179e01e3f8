/*
 * Thrown by ResponseValidator for error code 111, carrying the service's message.
 */
using System;

namespace RestApiClient.Exceptions
{
    public class SqlInsufficientPermissionsException : Exception
    {
        public SqlInsufficientPermissionsException(string message) : base(message)
        {
        }
    }
}
