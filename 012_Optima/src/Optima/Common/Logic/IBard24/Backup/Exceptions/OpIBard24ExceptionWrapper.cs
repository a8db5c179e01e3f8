/*
 * Translates exceptions thrown by `RestApiClient` into the `OpIBard24Exception` hierarchy, with
 * messages taken from `OpIBard24BackupExceptionResources`. The original exception is kept as
 * `InnerException`. `Wrap` matches on the runtime type. Most account, session and API errors
 * become `OpIBard24ConnectorException`. A few become subclasses (backup not found, SQL
 * permissions, SQL connection, already installed, installer) so callers can catch them by kind.
 * `InstallationFailedException` is split further by its numeric code in
 * `ExtractExceptionFromInstallationFailed`. Unrecognised exceptions return false with a null out
 * value, so the caller must handle or rethrow them itself.
 */
using System;
using System.Linq;
using Optima.Common.Logic.ViewResources;
using RestApiClient.Exceptions;
using RestApiClient.Exceptions.Installer;

namespace Optima.Common.Logic.IBard24.Backup.Exceptions;

/// <summary>
/// Provides functionality to wrap exceptions from iBard24 libraries (mainly RestApiClient)
/// in iBard24 exceptions defined in the Common.Logic library.
/// </summary>
public static class OpIBard24ExceptionWrapper
{
    /// <summary>
    /// Specifies whether the exception has been wrapped in an iBard24 exception.
    /// </summary>
    /// <param name="originalException">Original exception</param>
    /// <param name="iBardException">Wrapped iBard24 exception</param>
    public static bool Wrap(Exception originalException, out OpIBard24Exception iBardException)
    {
        // Type-pattern cases are tested from top to bottom and the first match wins. The compiler
        // rejects a case already covered by an earlier one, so a derived client exception type
        // must be placed before its base type to get its own mapping.
        switch (originalException)
        {
            case InvalidCredentialsException invalidCredentialsException:
                iBardException = new OpIBard24ConnectorException(OpIBard24BackupExceptionResources.InvalidCredentials, invalidCredentialsException);
                return true;
            case AccountExpiredException accountExpiredException:
                iBardException = new OpIBard24ConnectorException(OpIBard24BackupExceptionResources.AccountExpired, accountExpiredException);
                return true;
            case AccountSuspendedException accountSuspendedException:
                iBardException = new OpIBard24ConnectorException(OpIBard24BackupExceptionResources.AccountSuspended, accountSuspendedException);
                return true;
            case ServiceFoundException serviceFoundException:
                iBardException = new OpIBard24ConnectorException(OpIBard24BackupExceptionResources.ServiceNotFound, serviceFoundException);
                return true;
            case MissingArsRegulationsException missingArsRegulationsException:
                iBardException = new OpIBard24ConnectorException(OpIBard24BackupExceptionResources.MissingArsRegulations, missingArsRegulationsException);
                return true;
            case SelectedAccountBlockedException selectedAccountBlockedException:
                iBardException = new OpIBard24ConnectorException(OpIBard24BackupExceptionResources.SelectedAccountBlocked, selectedAccountBlockedException);
                return true;
            case SsoAccountLockedException ssoAccountLockedException:
                iBardException = new OpIBard24ConnectorException(OpIBard24BackupExceptionResources.SSOAccountLocked, ssoAccountLockedException);
                return true;
            case TokenNotFoundException tokenNotFoundException:
                iBardException = new OpIBard24ConnectorException(OpIBard24BackupExceptionResources.TokenNotFound, tokenNotFoundException);
                return true;
            case ClientVersionNotSupportedException clientVersionNotSupportedException:
                iBardException = new OpIBard24ConnectorException(OpIBard24BackupExceptionResources.ClientVersionNotSupported, clientVersionNotSupportedException);
                return true;
            case ScheduleNotFoundException scheduleNotFoundException:
                iBardException = new OpIBard24ConnectorException(OpIBard24BackupExceptionResources.ScheduleNotFound, scheduleNotFoundException);
                return true;
            // This is the only case producing `OpIBard24DatabaseBackupNotFoundException`. That
            // type derives from `OpIBard24ConnectorException`, so a handler for the connector type
            // also catches it unless a more specific catch comes first.
            case DatabaseBackupNotFoundException databaseBackupNotFoundException:
                iBardException = new OpIBard24DatabaseBackupNotFoundException(OpIBard24BackupExceptionResources.DatabaseBackupNotFound, databaseBackupNotFoundException);
                return true;
            case UnexpectedErrorException unexpectedErrorException:
                iBardException = new OpIBard24ConnectorException(OpIBard24BackupExceptionResources.UnexpectedError, unexpectedErrorException);
                return true;
            // The SQL permissions and SQL connection results also derive from
            // `OpIBard24ConnectorException`, so they are caught by a general connector handler as
            // well.
            case SqlInsufficientPermissionsException sqlInsufficientPermissionsException:
                iBardException = new OpIBard24SqlPermissionsException(OpIBard24BackupExceptionResources.SqlInsufficientPermissions, sqlInsufficientPermissionsException);
                return true;
            case SessionLimitExceededException sessionLimitExceededException:
                iBardException = new OpIBard24ConnectorException(OpIBard24BackupExceptionResources.SessionLimitExceeded, sessionLimitExceededException);
                return true;
            case DatabaseBackupsNumberExceededException databaseBackupsNumberExceededException:
                iBardException = new OpIBard24ConnectorException(OpIBard24BackupExceptionResources.DatabaseBackupsNumberExceeded, databaseBackupsNumberExceededException);
                return true;
            case ServerConnectionFailedException serverConnectionFailedException:
                iBardException = new OpIBard24SqlConnectionException(OpIBard24BackupExceptionResources.ServerConnectionFailed, serverConnectionFailedException);
                return true;
            // `UnauthorizedException` reuses the `InvalidCredentials` message, so the user sees
            // the same text as for `InvalidCredentialsException`.
            case UnauthorizedException unauthorizedException:
                iBardException = new OpIBard24ConnectorException(OpIBard24BackupExceptionResources.InvalidCredentials, unauthorizedException);
                return true;
            case RemoteApiAccessForbiddenException remoteApiAccessForbiddenException:
                iBardException = new OpIBard24ConnectorException(OpIBard24BackupExceptionResources.RemoteApiAccessForbidden, remoteApiAccessForbiddenException);
                return true;
            case SQLServerBackupDisabledException sqlServerBackupDisabledException:
                iBardException = new OpIBard24ConnectorException(OpIBard24BackupExceptionResources.SqlServerBackupDisabled, sqlServerBackupDisabledException);
                return true;
            // `OpIBard24AlreadyInstalledException` derives from `OpIBard24InstallerException`. An
            // installer catch block therefore also receives both already-installed cases here and
            // the matching codes from `InstallationFailedException`.
            case VersionAlreadyInstalledException versionAlreadyInstalledException:
                iBardException = new OpIBard24AlreadyInstalledException(OpIBard24BackupExceptionResources.VersionAlreadyInstalled, versionAlreadyInstalledException);
                return true;
            case NeverVersionAlreadyInstalledException neverVersionAlreadyInstalledException:
                iBardException = new OpIBard24AlreadyInstalledException(OpIBard24BackupExceptionResources.NewerVersionAlreadyInstalled, neverVersionAlreadyInstalledException);
                return true;
            case InvalidCredentialsOrNoConnectionException invalidCredentialsOrNoConnectionException:
                iBardException = new OpIBard24InstallerException(OpIBard24BackupExceptionResources.InvalidCredentialsOrNoConnection, invalidCredentialsOrNoConnectionException);
                return true;
            case OperatingSystemNotSupportedException operatingSystemNotSupportedException:
                iBardException = new OpIBard24InstallerException(OpIBard24BackupExceptionResources.OperatingSystemNotSupported, operatingSystemNotSupportedException);
                return true;
            // Only this case picks its message from a value inside the exception instead of from
            // the type alone.
            case InstallationFailedException installationFailedException:
                iBardException = ExtractExceptionFromInstallationFailed(installationFailedException);
                return true;
            // A null `originalException` matches no type pattern and lands here, so `Wrap(null,
            // out e)` returns false with `e` null instead of throwing.
            default:
                iBardException = null;
                return false;
        }
    }

    /// <summary>
    /// Maps `ExceptionCode` to a message, always returning `OpIBard24InstallerException` or its
    /// already-installed subclass. Codes -1 and -9 give the already-installed type, with the
    /// newer-version and same-version messages respectively. Every other listed code gives the base
    /// installer type.
    /// </summary>
    private static OpIBard24InstallerException ExtractExceptionFromInstallationFailed(InstallationFailedException innerException)
    {
        switch (innerException.ExceptionCode)
        {
            case -1:
                return new OpIBard24AlreadyInstalledException(OpIBard24BackupExceptionResources.NewerVersionAlreadyInstalled, innerException);
            case -5:
                return new OpIBard24InstallerException(OpIBard24BackupExceptionResources.OperatingSystemNotSupported, innerException);
            case -9:
                return new OpIBard24AlreadyInstalledException(OpIBard24BackupExceptionResources.VersionAlreadyInstalled, innerException);
            // Paired codes share one message, and the code itself is passed as the format
            // argument. For example, -14 formats `InvalidServerAddressOrPortsBlocked` with -14,
            // which keeps the two cases distinguishable in the text.
            case -10:
            case -14:
                return new OpIBard24InstallerException(
                    string.Format(OpIBard24BackupExceptionResources.InvalidServerAddressOrPortsBlocked, innerException.ExceptionCode), innerException);
            case -15:
                return new OpIBard24InstallerException(OpIBard24BackupExceptionResources.Tcp445Blocked, innerException);
            case -16:
                return new OpIBard24InstallerException(OpIBard24BackupExceptionResources.Tcp135Blocked, innerException);
            case -17:
                return new OpIBard24InstallerException(OpIBard24BackupExceptionResources.InvalidCredentialsOrNoConnection, innerException);
            case -18:
            case -19:
                return new OpIBard24InstallerException(
                    string.Format(OpIBard24BackupExceptionResources.NetworkSearchError, innerException.ExceptionCode), innerException);
            case -34:
                return new OpIBard24InstallerException(OpIBard24BackupExceptionResources.WmiNotAvailable, innerException);
            // Any unlisted code, including zero or positive values, falls back to the generic
            // `InstallationFailed` message formatted with that code.
            default:
                return new OpIBard24InstallerException(
                    string.Format(OpIBard24BackupExceptionResources.InstallationFailed, innerException.ExceptionCode), innerException);
        }
    }
}
