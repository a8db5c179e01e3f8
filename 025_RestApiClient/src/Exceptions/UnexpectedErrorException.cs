/*
 * Raised for code 500, for unlisted codes and for error bodies that cannot be parsed.
 */
using System;

namespace RestApiClient.Exceptions
{
    public class UnexpectedErrorException : Exception
    {
        public UnexpectedErrorException(string message) : base(message)
        {
        }

        public UnexpectedErrorException()
        {
        }
    }
}
