/*
 * Builds every RestSharp request the executor sends, each as a relative path under the client's
 * base URL, with path pieces taken from Communication.Resources. Bodies are serialized with
 * Newtonsoft.Json into a request-body parameter. All task and schedule requests get an
 * authorization header from the Token property, which the executor sets after login or through
 * SetToken. The login, access-token and heartbeat requests are built without that header, so they
 * work before a token exists.
 */
using System;
using System.Net;
using Newtonsoft.Json;
using RestApiClient.Communication.Requests;
using RestApiClient.Communication.Response;
using RestSharp;
using DatabaseBackupTask = RestApiClient.Communication.Requests.DatabaseBackupTask;

namespace RestApiClient
{
    /// <summary>
    /// Wrapper for rest api communication implementation
    /// </summary>
    internal class RequestFactory
    {
        /// <summary>
        /// Gets or sets the token.
        /// </summary>
        /// <value>
        /// The token.
        /// </value>
        public Token Token { get; set; }

        /// <summary>
        /// Creates the request.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="method">The method.</param>
        /// <returns>IRestRequest with specified paramteters</returns>
        private IRestRequest CreateRequest(string path, Method method = Method.GET)
        {
            // The path must be relative: new Uri with UriKind.Relative throws for an absolute one,
            // and RestSharp joins it with the client's base URL.
            return new RestRequest(new Uri(path, UriKind.Relative), method);
        }

        /// <summary>
        /// Creates the request with authorization.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="method">The method.</param>
        /// <returns>IRestRequest with specified paramteters</returns>
        private IRestRequest CreateRequestWithAuthorization(string path, Method method = Method.GET)
        {
            // Precondition: Token must be set; otherwise reading AccessToken throws
            // NullReferenceException.
            return this.CreateRequest(path, method).AddHeader(Communication.Resources.AuthorizationHeaderName, this.Token.AccessToken);
        }

        public IRestRequest CreateLoginRequest(TokenRequest tokenRequest)
        {
            string serializeObject = JsonConvert.SerializeObject(tokenRequest);
            // Device login attaches no network credentials, unlike CreateGetApiAccessTokenRequest,
            // which posts the same TokenRequest body to a different resource.
            return this.CreateRequest(Communication.Resources.LoginDeviceResource, Method.POST).AddParameter(Communication.Resources.JsonBodyText, serializeObject, ParameterType.RequestBody);
        }

        public IRestRequest CreateGetScheduleRequest(bool onlyPreDefinedSchedules)
        {
            // Sent as a query parameter with the value True or False from bool.ToString.
            return this.CreateRequestWithAuthorization(Communication.Resources.ScheduleResource).AddQueryParameter(Communication.Resources.OnlyPredefineSchedulesQueryParam, onlyPreDefinedSchedules.ToString());
        }

        public IRestRequest CreateDatabaseBackupTasksRequest()
        {
            // A GET on the database resource itself lists the tasks; the same path takes POST to
            // add a task and PUT to change a schedule.
            return this.CreateRequestWithAuthorization(Communication.Resources.DatabaseResource);
        }

        public IRestRequest CreateLoginRequest(Credentials credentials, NetworkCredential networkCredential)
        {
            string serializeObject = JsonConvert.SerializeObject(credentials);

            IRestRequest restRequest = CreateRequest(Communication.Resources.LoginResource, Method.POST).AddParameter(Communication.Resources.JsonBodyText, serializeObject, ParameterType.RequestBody);
            // The NetworkCredential is attached for HTTP-level authentication in addition to the
            // JSON body.
            restRequest.Credentials = networkCredential;

            return restRequest;
        }

        public IRestRequest CreateAddDatabaseBackupTasksRequest(DatabaseBackupTask taskToAdd)
        {
            string serializeObject = JsonConvert.SerializeObject(taskToAdd);
            return
                CreateRequestWithAuthorization(Communication.Resources.DatabaseResource, Method.POST)
                .AddParameter(Communication.Resources.JsonBodyText, serializeObject, ParameterType.RequestBody);
        }

        public IRestRequest CreateRemoveDatabaseBackupTaskRequest(long taskId)
        {
            // AddUrlSegment replaces the {id} placeholder named by Resources.Id, so task 42 yields
            // the database path followed by /42.
            return this.CreateRequestWithAuthorization(Communication.Resources.DatabaseResource + "/{id}", Method.DELETE).AddUrlSegment(Communication.Resources.Id, taskId.ToString());
        }

        public IRestRequest CreateGetDatabaseBackupStatusRequest(string serverName, string databaseName)
        {
            // Lookup by name goes to /status under the database resource, with server and database
            // as query parameters, unlike the id overload, which puts the id in the path.
            return this.CreateRequestWithAuthorization(Communication.Resources.DatabaseResource + "/status").AddQueryParameter(Communication.Resources.ServerQueryParam, serverName).AddQueryParameter(Communication.Resources.DatabaseQueryParam, databaseName);
        }

        public IRestRequest CreateGetDatabaseBackupStatusRequest(long taskId)
        {
            // The path is the database resource, then /42 for task 42, then Resources.StatusText.
            return this.CreateRequestWithAuthorization(Communication.Resources.DatabaseResource + "/{id}" + Communication.Resources.StatusText).AddUrlSegment(Communication.Resources.Id, taskId.ToString());
        }

        public IRestRequest CreateCreateChangeDatabaseBackupTaskScheduleRequest(long taskId, string scheduleTag)
        {
            // The id travels in the JSON body as BackupId, not in the URL, and the PUT goes to the
            // plain database resource.
            var changeBackupTaskScheduleRequest = new ChangeBackupTaskScheduleRequest { BackupId = taskId, ScheduleTag = scheduleTag };
            string serializedObject = JsonConvert.SerializeObject(changeBackupTaskScheduleRequest);

            return this.CreateRequestWithAuthorization(Communication.Resources.DatabaseResource, Method.PUT).AddParameter(Communication.Resources.JsonBodyText, serializedObject, ParameterType.RequestBody);
        }

        public IRestRequest CreateTestConnectionRequest()
        {
            // No authorization header, so the heartbeat can be checked before login.
            return CreateRequest(Communication.Resources.HeartbeatResource);
        }

        public IRestRequest CreateGetApiAccessTokenRequest(TokenRequest tokenRequest, NetworkCredential networkCredential)
        {
            var serializeObject = JsonConvert.SerializeObject(tokenRequest);

            IRestRequest restRequest = CreateRequest(Communication.Resources.ApiAccessTokenResource, Method.POST).AddParameter(Communication.Resources.JsonBodyText, serializeObject, ParameterType.RequestBody);
            restRequest.Credentials = networkCredential;

            return restRequest;
        }
    }
}
