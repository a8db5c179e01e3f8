/*
 * Thrown by Installer when the installer process exits with code -5.
 */
using System;

namespace RestApiClient.Exceptions.Installer
{
    public class OperatingSystemNotSupportedException : Exception
    {
        public OperatingSystemNotSupportedException() : base()
        {
        }
    }
}
