/*
 * Installs the application locally or on a remote server by running an installer executable
 * through the RestApiClient Installer. Failures become OpIBard24 exceptions when
 * OpIBard24ExceptionWrapper can map them and are rethrown unchanged otherwise.
 */
namespace Optima.Common.Logic.IBard24.Backup
{
    using RestApiClient;
    using System.IO;
    using System.Reflection;
    using Optima.Common.Logic.IBard24.Backup.Exceptions;
    using System;

    public class OpIBard24Installer
    {
        private static readonly string installationExePath;

        static OpIBard24Installer()
        {
            // The installer is expected next to the entry assembly. With no entry assembly the
            // directory becomes empty, and the path is just the file name, resolved against the
            // current directory.
            installationExePath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location) ?? string.Empty, "ibard-install-pl.exe");
        }

        public void InstallLocal()
        {
            try
            {
                Installer.InstallCYMEVELLocally(installationExePath);
            }
            catch (Exception ex)
            {
                if (OpIBard24ExceptionWrapper.Wrap(ex, out OpIBard24Exception exception))
                {
                    throw exception;
                }
                throw;
            }
        }

        public void InstallRemote(string serverName, string login, string password)
        {
            try
            {
                Installer.InstallCYMEVELRemotly(installationExePath, serverName, login, password);
            }
            catch (Exception ex)
            {
                if (OpIBard24ExceptionWrapper.Wrap(ex, out OpIBard24Exception exception))
                {
                    throw exception;
                }
                throw;
            }
        }
    }
}
