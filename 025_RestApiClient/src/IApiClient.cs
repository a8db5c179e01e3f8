/*
 * Declares the client's operations: getting or setting a token, logging in, listing schedules, and
 * adding, removing, rescheduling or querying database backup tasks, plus a connection test. Task
 * ids are long throughout, so the value from AddDatabaseBackupTask fits the other task methods.
 */
using System.Collections.Generic;
using System.Net;
using RestApiClient.Communication.Requests;
using RestApiClient.Communication.Response;

namespace RestApiClient
{
    public interface IApiClient
    {
        Token GenerateToken(TokenRequest tokenRequest);

        void Login(Credentials credentials, NetworkCredential networkCredential);

        void SetToken(Token token);

        IList<Schedule> GetSchedules(bool onlyPreDefinedSchedules);

        IList<DatabaseTask> GetDatabaseBackupTasks();

        long AddDatabaseBackupTask(DatabaseBackupTask task);

        void RemoveDatabaseBackupTask(long taskId);

        BackupStatus GetDatabaseBackupStatus(long taskId);

        /// <summary>
        /// This overload looks up status by server and database name instead of by task id.
        /// </summary>
        BackupStatus GetDatabaseBackupStatus(string serverName, string databaseName);

        void ChangeDatabaseBackupTaskSchedule(long taskId, string scheduleTag);

        bool TestConnection();

        Token GenerateToken(TokenRequest tokenRequest, NetworkCredential networkCredential);
    }
}
