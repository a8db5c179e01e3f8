/*
 * Thrown by Installer when the installer process exits with code -9.
 */
using System;

namespace RestApiClient.Exceptions.Installer
{
    public class VersionAlreadyInstalledException : Exception
    {
        public VersionAlreadyInstalledException() : base()
        {
        }
    }
}
