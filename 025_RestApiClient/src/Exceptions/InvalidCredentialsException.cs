/*
 * UnauthorizedException, worded by a resource string, is raised by token login on a 401 with an
 * empty body; InvalidCredentialsException is raised for error code 100.
 */
using System;
using RestApiClient.Exceptions;

namespace RestApiClient.Exceptions
{
    /// <summary>
    /// Exception thrown in case of unauthorized responses
    /// </summary>
    public class UnauthorizedException : Exception
    {
        public UnauthorizedException() : base(Communication.Resources.UnauthorizedErrorMessage)
        {
        }
    }

    public class InvalidCredentialsException : Exception
    {
        public InvalidCredentialsException(string message) : base(message)
        {
        }
    }
}
