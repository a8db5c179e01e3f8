/*
 * Thrown by ResponseValidator for error code 110, carrying the service's message.
 */
using System;

namespace RestApiClient.Exceptions
{
    public class DatabaseBackupNotFoundException : Exception
    {
        public DatabaseBackupNotFoundException(string message) : base(message)
        {
        }
    }
}
