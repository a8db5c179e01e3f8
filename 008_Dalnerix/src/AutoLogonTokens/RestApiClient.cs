/*
 * Wraps a RestSharp client with debug logging and a response handler. Each call logs the request,
 * executes it, logs the status and URI, logs any transport exception and then passes the response
 * to the handler, which may throw. The handler type T0 is fixed per client and created once, so
 * all requests through one instance share the same handler.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using App.Strings;
using Common.Logging;
using RestSharp;

namespace AutoLogonTokens
{
    /// <summary>
    /// Rest api client.
    /// </summary>
    /// <typeparam name="T0">response handler type.</typeparam>
    internal class RestApiClient<T0> : IRestClient where T0 : IResponseHandler
    {
        /// <summary>
        /// Logger.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(RestApiClient<T0>));
        /// <summary>
        /// rest client.
        /// </summary>
        private readonly RestClient _authService;
        /// <summary>
        /// errors handler.
        /// </summary>
        private readonly T0 _errorHandler;
        /// <summary>
        /// ctor.
        /// </summary>
        /// <param name="url">url.</param>
        public RestApiClient(Uri url)
        {
            // Activator passes Logger as the only constructor argument, so T0 needs a public
            // constructor taking an ILog, as CsmErrorHandler and SsoErrorHandler have; without
            // one, construction fails with MissingMethodException.
            _errorHandler = (T0)Activator.CreateInstance(typeof(T0), Logger);
            _authService = new RestClient {BaseUrl = url};
        }

        public T1 Execute<T1>(IRestRequest request) where T1 : new()
        {
            LogRequest(request);
            var response = _authService.Execute<T1>(request);
            LogResponse(response);
            if (response.ErrorException != null)
            {
                Logger.Error(response.ErrorException);
            }
            // The handler runs after logging, so a failing response is already logged when it
            // throws; Data is returned only if the handler returns normally.
            _errorHandler.HandleResponse(response);

            return response.Data;
        }

        public IRestResponse Execute(IRestRequest request)
        {
            LogRequest(request);
            var response = _authService.Execute(request);
            LogResponse(response);
            if (response.ErrorException != null)
            {
                Logger.Error(response.ErrorException);
            }
            _errorHandler.HandleResponse(response);

            return response;
        }

        /// <summary>
        /// Log request.
        /// </summary>
        /// <param name="request">request.</param>
        private void LogRequest(IRestRequest request)
        {
            Logger.DebugFormat(StringDecoder.GetString101(), request.Method, request.Resource);
            Logger.DebugFormat(StringDecoder.GetString54(), request.JsonSerializer.ContentType);
            
            foreach(var parameter in request.Parameters)
            {
                // Only parameter names are logged, and every value is masked, so bodies and query
                // values stay out of the log.
                Logger.DebugFormat(StringDecoder.GetString102(), parameter.Name, "***");
            }
        }

        /// <summary>
        /// Log response.
        /// </summary>
        /// <param name="response">response.</param>
        private void LogResponse(IRestResponse response)
        {
            Logger.DebugFormat(StringDecoder.GetString59(), response.StatusCode);
            Logger.DebugFormat(StringDecoder.GetString60(), response.ResponseUri);
        }
    }
}
