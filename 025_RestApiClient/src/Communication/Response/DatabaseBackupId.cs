/*
 * Reply to adding a backup task; BackupId becomes the new task id.
 */
namespace RestApiClient.Communication.Response
{
    public class DatabaseBackupId
    {
        public long BackupId { get; set; }
    }
}
