/*
 * Sends RestSharp requests to the first service address and unwraps the reply envelope of code,
 * message and params. Execute<T> and Execute attach the session cookie. When a reply is 401, they
 * ask the authenticator to renew the session and resend once, but only if the session id changed.
 * ExecuteNoSession sends no cookie and never renews. Every path then runs ValidateResponse, for
 * transport errors and 401, and then ValidateRestResult, which maps non-zero codes to typed
 * exceptions, so callers only get Params when the code is 0.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Dalnerix.SSO.Client.Communication.Responses.SSO;
using IBARDConnector.Authentication;
using IBARDConnector.Exceptions;
using IBARDConnector.Structures;
using static IBARDConnector.IBARDService;
using RestSharp;

namespace IBARDConnector
{
    class RestExecutor
    {
        readonly Uri _wsAddress;
        readonly IAuthenticator<String> _authenticator;
        readonly IBARDEnvironment _ibardEnvironment;

        public RestExecutor(IList<AddresingService> ga, IAuthenticator<String> authenticator, IBARDEnvironment ibardEnvironment)
        {
            // The Uri constructor parses here, so a malformed address fails when the object is
            // built rather than on the first request.
            _wsAddress = new Uri(string.Format("{0}://{1}:{2}{3}", ga[0].Proto, ga[0].Host, ga[0].Port, ga[0].Uri));
            _authenticator = authenticator;
            _ibardEnvironment = ibardEnvironment;
        }

        /// <summary>
        /// A new client is made per call, so a cookie container set during one call is not seen by
        /// the next.
        /// </summary>
        private RestClient CreateRestClient()
        {
            return new RestClient(_wsAddress);
        }

        private IRestResponse<T> ExecuteWithSessionMaintaining<T>(RestClient restClient, IRestRequest request) where T : class, new()
        {
            restClient.CookieContainer = new CookieContainer();
            restClient.CookieContainer.Add(CookiesManager.CreateCookie(_ibardEnvironment, _authenticator));
            IRestResponse<T> response = restClient.Execute<T>(request);

            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                // The id is saved before renewal so the code can tell whether RenewSession
                // produced a new session.
                string oldSessionId = _authenticator.Session;
                _authenticator.RenewSession();
                if (oldSessionId != _authenticator.Session)
                {
                    restClient.CookieContainer = new CookieContainer();
                    restClient.CookieContainer.Add(CookiesManager.CreateCookie(_ibardEnvironment, _authenticator));
                    // The same request object is sent again. This resend's response is returned as
                    // it is, so a second 401 is not retried and reaches ValidateResponse.
                    return restClient.Execute<T>(request);
                }
            }
            return response;
        }

        /// <summary>
        /// Only transport or deserialization errors and 401 are checked here. Statuses such as 404
        /// or 500 pass through, and the envelope code decides the outcome.
        /// </summary>
        private void ValidateResponse(IRestResponse response)
        {
            if (response.ErrorException != null)
            {
                throw new UnexpectedErrorException("An unexpected error occurred while executing request.",
                    response.ErrorException);
            }
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                throw new Exceptions.UnauthorizedAccessException("Your session to backup service is not valid or you don't have the session at all.");
            }
        }

        /// <summary>
        /// The checks run in order: null envelope, success code 0, five known codes each mapped to
        /// its own exception, and then a catch-all. For example, an unknown code 7 with message "x"
        /// gives "An SpringAPI error occurred: [Code = 7, Message = x]".
        /// </summary>
        private void ValidateRestResult(IRestResultResponse response)
        {
            if (response == null)
            {
                throw new UnexpectedErrorException("The response is empty.");
            }
            if (response.Code == 0)
            {
                return;
            }
            if (response.Code == (int)BackupMessageCode.SrEMPTY)
            {
                throw new ServiceSuspendedException(response.Message);
            }
            if (response.Code == (int)BackupMessageCode.SrNULL)
            {
                throw new ServiceNotFoundException(response.Message);
            }
            if (response.Code == (int)BackupMessageCode.SrERR_STORAGE)
            {
                throw new FileNotFoundOnStorageException(response.Message);
            }
            if (response.Code == (int)BackupMessageCode.SrERR_PERMISSION)
            {
                throw new FileAccesDeniedException(response.Message);
            }
            if (response.Code == (int)BackupMessageCode.SrERR_PARAM)
            {
                throw new OperationNotPermittedException(response.Message);
            }
            throw new UnexpectedErrorException(string.Format("An SpringAPI error occurred: [Code = {0}, Message = {1}]", response.Code, response.Message));
        }

        public T Execute<T>(IRestRequest request)
        {
            RestClient restClient = CreateRestClient();
            IRestResponse<RestResultResponse<T>> response = ExecuteWithSessionMaintaining<RestResultResponse<T>>(restClient, request);
            ValidateResponse(response);
            ValidateRestResult(response.Data);
            // Params is returned even when it is absent from the reply, in which case it is the
            // default value of T.
            return response.Data.Params;
        }

        /// <summary>
        /// For calls with no payload: the envelope code is checked as in Execute&lt;T&gt;.
        /// </summary>
        public void Execute(IRestRequest request)
        {
            RestClient restClient = CreateRestClient();
            // The envelope type without params is used, so any params in the reply are not read.
            IRestResponse<RestResultResponse> response = ExecuteWithSessionMaintaining<RestResultResponse>(restClient, request);
            ValidateResponse(response);
            ValidateRestResult(response.Data);
        }

        public T ExecuteNoSession<T>(IRestRequest request)
        {
            RestClient restClient = CreateRestClient();
            // This calls restClient.Execute directly and bypasses ExecuteWithSessionMaintaining,
            // so no cookie is added and a 401 throws without any renewal.
            IRestResponse<RestResultResponse<T>> response = restClient.Execute<RestResultResponse<T>>(request);
            ValidateResponse(response);
            ValidateRestResult(response.Data);
            return response.Data.Params;
        }
    }
}
