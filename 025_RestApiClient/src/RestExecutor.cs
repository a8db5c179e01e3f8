/*
 * Performs each API operation in the same three steps: ask the inherited RequestFactory for a
 * request, send it through the inherited Execute, which throws on any failed response, and return
 * the typed reply. The two token logins also store the returned token in the factory, which every
 * later authorized request reads.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using RestApiClient.Communication.Requests;
using RestApiClient.Communication.Response;
using RestApiClient.Exceptions;
using RestSharp;
using DatabaseBackupTask = RestApiClient.Communication.Requests.DatabaseBackupTask;

namespace RestApiClient
{
    /// <summary>
    /// Wrapper class for manipulation with executing RestApi methods
    /// </summary>
    internal class RestExecutor : RestExecutorBase
    {
        public RestExecutor(string baseUrl) : base(baseUrl)
        {
        }

        public void SetToken(Token token)
        {
            this.RequestFactory.Token = token;
        }

        public Token Login(TokenRequest tokenRequest)
        {
            IRestRequest loginRequest = this.RequestFactory.CreateLoginRequest(tokenRequest);
            Token token = this.Execute<Token>(loginRequest);
            // Storing the token here is what lets later calls carry the authorization header
            // without SetToken.
            this.SetToken(token);
            return token;
        }

        public Token Login(TokenRequest tokenRequest, NetworkCredential networkCredential)
        {
            IRestRequest loginRequest = this.RequestFactory.CreateGetApiAccessTokenRequest(tokenRequest, networkCredential);
            // Executes directly instead of through Execute<T>, so the status can be checked before
            // the validator tries to parse the body.
            IRestResponse<Token> response = RestClient.Execute<Token>(loginRequest);
            // A 401 with no body would otherwise fail error parsing and surface as
            // UnexpectedErrorException; here it becomes UnauthorizedException instead.
            if (response.StatusCode == HttpStatusCode.Unauthorized && string.IsNullOrEmpty(response.Content))
            {
                throw new UnauthorizedException();
            }

            ResponseValidator.Validate(response);
            SetToken(response.Data);
            return response.Data;
        }

        public void Login(Credentials credentials, NetworkCredential networkCredential)
        {
            IRestRequest loginRequest = this.RequestFactory.CreateLoginRequest(credentials, networkCredential);
            // Only success is checked; the reply is discarded and no token is stored.
            this.Execute(loginRequest);
        }

        internal IList<Schedule> GetSchedules(bool onlyPreDefinedSchedules)
        {
            var request = this.RequestFactory.CreateGetScheduleRequest(onlyPreDefinedSchedules);
            // The content is parsed into a list with Newtonsoft.Json rather than by RestSharp,
            // after Execute has already thrown for any failure.
            String result = Execute(request).Content;

            return JsonConvert.DeserializeObject<List<Schedule>>(result);
        }

        public IList<DatabaseTask> GetDatabaseBackupTasks()
        {
            var request = RequestFactory.CreateDatabaseBackupTasksRequest();
            String result = this.Execute(request).Content;

            return JsonConvert.DeserializeObject<List<DatabaseTask>>(result);
        }

        public long AddDatabaseBackupTask(DatabaseBackupTask taskToAdd)
        {
            var request = RequestFactory.CreateAddDatabaseBackupTasksRequest(taskToAdd);
            var addTaskResponse = this.Execute<DatabaseBackupId>(request);

            // Only the BackupId field of the reply is returned to the caller.
            return addTaskResponse.BackupId;
        }

        internal BackupStatus GetDatabaseBackupStatus(string serverName, string databaseName)
        {
            var request = RequestFactory.CreateGetDatabaseBackupStatusRequest(serverName, databaseName);
            return this.Execute<BackupStatus>(request);
        }

        public void RemoveDatabaseBackupTask(long taskId)
        {
            var request = RequestFactory.CreateRemoveDatabaseBackupTaskRequest(taskId);
            // The response body is ignored; Execute throwing is the only failure signal.
            this.Execute(request);
        }

        public BackupStatus GetDatabaseBackupStatus(long taskId)
        {
            var request = this.RequestFactory.CreateGetDatabaseBackupStatusRequest(taskId);
            return this.Execute<BackupStatus>(request);
        }

        public void ChangeDatabaseBackupTaskSchedule(long taskId, string scheduleTag)
        {
            var request = this.RequestFactory.CreateCreateChangeDatabaseBackupTaskScheduleRequest(taskId, scheduleTag);
            this.Execute(request);
        }

        public bool TestConnection()
        {
            var request = this.RequestFactory.CreateTestConnectionRequest();
            // Reads IsAlive from the heartbeat reply; any failed response throws instead of
            // returning false.
            return this.Execute<ConnectionTestResponse>(request).IsAlive;
        }
    }
}
