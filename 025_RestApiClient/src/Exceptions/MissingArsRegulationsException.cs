/*
 * Thrown by ResponseValidator for error code 104, carrying the service's message.
 */
using System;

namespace RestApiClient.Exceptions
{
    public class MissingArsRegulationsException : Exception
    {
        public MissingArsRegulationsException(string message) : base(message)
        {
        }
    }
}
