/*
 * Thrown by Installer when the installer process exits with code -1.
 */
using System;

namespace RestApiClient.Exceptions.Installer
{
    public class NeverVersionAlreadyInstalledException : Exception
    {
        public NeverVersionAlreadyInstalledException() : base()
        {
        }
    }
}
