/*
 * Relative route strings, with no leading slash, for the service endpoints; internal, so they are
 * visible only inside this assembly.
 */
namespace RestApiClient.Constants
{
    internal static class Paths
    {
        public const string Token = "token";

        public const string GetSchedules = "backups/schedules";

        public const string DatabaseBackupTasks = "backups/database-tasks";

        /// <summary>
        /// The {id} segment is literal text in this string and is not filled in here.
        /// </summary>
        public const string RemoveDatabaseBackupTasks = "backups/database-tasks/{id}";

        public const string GetDatabaseBackupStatus = "backups/database-tasks/{id}/status";

        /// <summary>
        /// Unlike the status path above, this one has no {id} segment.
        /// </summary>
        public const string GetDatabaseBackupStatusWithQueryParams = "backups/database-tasks/status";

        public const string TestConnection = "connection-test";

        public const string WindowsToken = "windows-token";

        public const string Login = "login";
    }
}
