/*
 * Numeric codes kept as internal constants, so they are usable only within this assembly. 500
 * matches the HTTP status of the same name, while the rest run from 100 to 116 without gaps.
 */
namespace RestApiClient.Constants
{
    internal static class ResponseCodes
    {
        public const int InternalServerError = 500;

        /// <summary>
        /// Values 100 to 103 share numbers with HTTP's 1xx statuses, so a bare number does not show
        /// which kind of code it is.
        /// </summary>
        public const int InvalidCredentials = 100;

        public const int AccountExpired = 101;

        public const int AccountSuspended = 102;

        public const int ServiceFound = 103;

        public const int MissingArsRegulations = 104;

        public const int SelectedAccountBlocked = 105;

        public const int SSOAccountLocked = 106;

        public const int TokenNotFound = 107;

        public const int ClientVersionNotSupported = 108;

        public const int ScheduleNotFound = 109;

        public const int DatabaseBackupNotFound = 110;

        public const int SqlInsufficientPermissions = 111;

        public const int SessionLimitExceeded = 112;

        public const int DatabaseBackupsNumberExceeded = 113;

        public const int ServerConnectionFailed = 114;

        public const int RemoteApiAccessForbidden = 115;

        /// <summary>
        /// This ends the consecutive run, so 117 is the next unused number.
        /// </summary>
        public const int SQLServerBackupDisabled = 116;
    }
}
