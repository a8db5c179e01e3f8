/*
 * Thrown by ResponseValidator for error code 109, carrying the service's message.
 */
using System;

namespace RestApiClient.Exceptions
{
    public class ScheduleNotFoundException : Exception
    {
        public ScheduleNotFoundException(string message) : base(message)
        {
        }
    }
}
