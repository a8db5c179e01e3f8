/*
 * Thrown by ResponseValidator for error code 105, carrying the service's message.
 */
using System;

namespace RestApiClient.Exceptions
{
    public class SelectedAccountBlockedException : Exception
    {
        public SelectedAccountBlockedException(string message) : base(message)
        {
        }
    }
}
