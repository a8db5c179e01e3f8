/*
 * Thrown by ResponseValidator for error code 113, carrying the service's message.
 */
using System;

namespace RestApiClient.Exceptions
{
    public class DatabaseBackupsNumberExceededException : Exception
    {
        public DatabaseBackupsNumberExceededException(string message) : base(message)
        {
        }
    }
}
