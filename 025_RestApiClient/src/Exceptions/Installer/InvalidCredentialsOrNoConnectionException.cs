/*
 * Thrown by Installer when the installer process exits with code -17.
 */
using System;

namespace RestApiClient.Exceptions.Installer
{
    public class InvalidCredentialsOrNoConnectionException : Exception
    {
        public InvalidCredentialsOrNoConnectionException() : base()
        {
        }
    }
}
