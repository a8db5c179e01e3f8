using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace Optima.Common.Logic.ViewResources
{
    /// <summary>
    /// Teksty kopii zapasowych iBard24 (OpIBard24BackupExceptionResources.resx).
    /// </summary>
    internal class OpIBard24BackupExceptionResources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("Optima.Common.Logic.ViewResources.OpIBard24BackupExceptionResources", typeof(OpIBard24BackupExceptionResources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string AccountExpired
        {
            get { return ResourceManager.GetString("AccountExpired", resourceCulture); }
        }

        internal static string AccountSuspended
        {
            get { return ResourceManager.GetString("AccountSuspended", resourceCulture); }
        }

        internal static string ClientVersionNotSupported
        {
            get { return ResourceManager.GetString("ClientVersionNotSupported", resourceCulture); }
        }

        internal static string DatabaseBackupNotFound
        {
            get { return ResourceManager.GetString("DatabaseBackupNotFound", resourceCulture); }
        }

        internal static string DatabaseBackupsNumberExceeded
        {
            get { return ResourceManager.GetString("DatabaseBackupsNumberExceeded", resourceCulture); }
        }

        internal static string FirmDbVersionTooLow
        {
            get { return ResourceManager.GetString("FirmDbVersionTooLow", resourceCulture); }
        }

        internal static string InstallationFailed
        {
            get { return ResourceManager.GetString("InstallationFailed", resourceCulture); }
        }

        internal static string InvalidCredentials
        {
            get { return ResourceManager.GetString("InvalidCredentials", resourceCulture); }
        }

        internal static string InvalidCredentialsOrNoConnection
        {
            get { return ResourceManager.GetString("InvalidCredentialsOrNoConnection", resourceCulture); }
        }

        internal static string InvalidServerAddressOrPortsBlocked
        {
            get { return ResourceManager.GetString("InvalidServerAddressOrPortsBlocked", resourceCulture); }
        }

        internal static string LocalApiNotResponding
        {
            get { return ResourceManager.GetString("LocalApiNotResponding", resourceCulture); }
        }

        internal static string MissingArsRegulations
        {
            get { return ResourceManager.GetString("MissingArsRegulations", resourceCulture); }
        }

        internal static string NetworkSearchError
        {
            get { return ResourceManager.GetString("NetworkSearchError", resourceCulture); }
        }

        internal static string NewerVersionAlreadyInstalled
        {
            get { return ResourceManager.GetString("NewerVersionAlreadyInstalled", resourceCulture); }
        }

        internal static string NoLoginData
        {
            get { return ResourceManager.GetString("NoLoginData", resourceCulture); }
        }

        internal static string NotInstalledLocally
        {
            get { return ResourceManager.GetString("NotInstalledLocally", resourceCulture); }
        }

        internal static string OperatingSystemNotSupported
        {
            get { return ResourceManager.GetString("OperatingSystemNotSupported", resourceCulture); }
        }

        internal static string RemoteApiAccessForbidden
        {
            get { return ResourceManager.GetString("RemoteApiAccessForbidden", resourceCulture); }
        }

        internal static string RemoteApiNotResponding
        {
            get { return ResourceManager.GetString("RemoteApiNotResponding", resourceCulture); }
        }

        internal static string SSOAccountLocked
        {
            get { return ResourceManager.GetString("SSOAccountLocked", resourceCulture); }
        }

        internal static string ScheduleNotFound
        {
            get { return ResourceManager.GetString("ScheduleNotFound", resourceCulture); }
        }

        internal static string SelectedAccountBlocked
        {
            get { return ResourceManager.GetString("SelectedAccountBlocked", resourceCulture); }
        }

        internal static string ServerConnectionFailed
        {
            get { return ResourceManager.GetString("ServerConnectionFailed", resourceCulture); }
        }

        internal static string ServerConnectionNoData
        {
            get { return ResourceManager.GetString("ServerConnectionNoData", resourceCulture); }
        }

        internal static string ServiceNotFound
        {
            get { return ResourceManager.GetString("ServiceNotFound", resourceCulture); }
        }

        internal static string SessionLimitExceeded
        {
            get { return ResourceManager.GetString("SessionLimitExceeded", resourceCulture); }
        }

        internal static string SqlInsufficientPermissions
        {
            get { return ResourceManager.GetString("SqlInsufficientPermissions", resourceCulture); }
        }

        internal static string SqlServerBackupDisabled
        {
            get { return ResourceManager.GetString("SqlServerBackupDisabled", resourceCulture); }
        }

        internal static string Tcp135Blocked
        {
            get { return ResourceManager.GetString("Tcp135Blocked", resourceCulture); }
        }

        internal static string Tcp445Blocked
        {
            get { return ResourceManager.GetString("Tcp445Blocked", resourceCulture); }
        }

        internal static string TokenNotFound
        {
            get { return ResourceManager.GetString("TokenNotFound", resourceCulture); }
        }

        internal static string UnexpectedError
        {
            get { return ResourceManager.GetString("UnexpectedError", resourceCulture); }
        }

        internal static string VersionAlreadyInstalled
        {
            get { return ResourceManager.GetString("VersionAlreadyInstalled", resourceCulture); }
        }

        internal static string WmiNotAvailable
        {
            get { return ResourceManager.GetString("WmiNotAvailable", resourceCulture); }
        }
    }
}
