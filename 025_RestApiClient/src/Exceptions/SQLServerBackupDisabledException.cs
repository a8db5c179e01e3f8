/*
 * Thrown by ResponseValidator for error code 116, carrying the service's message.
 */
using System;

namespace RestApiClient.Exceptions
{
    public class SQLServerBackupDisabledException : Exception
    {
        public SQLServerBackupDisabledException(string message) : base(message)
        {
        }
    }
}
