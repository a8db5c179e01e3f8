/*
 * Holds the one RestClient and RequestFactory an executor uses for its whole lifetime, and offers
 * two Execute methods that send a request and run ResponseValidator on it, so a return always
 * follows a response the validator accepted.
 */
using System;
using RestSharp;

namespace RestApiClient
{
    /// <summary>
    /// Base class for RestApi client execution
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class RestExecutorBase
    {
        protected readonly RequestFactory RequestFactory;
        protected readonly RestClient RestClient;

        public RestExecutorBase(string baseUrl)
        {
            // new Uri throws for a relative or malformed base URL.
            RestClient = new RestClient{ BaseUrl = new Uri(baseUrl) };
            RequestFactory = new RequestFactory();
        }

        public T Execute<T>(IRestRequest request) where T : new()
        {
            var response = RestClient.Execute<T>(request);
            ResponseValidator.Validate(response);

            return response.Data;
        }

        public IRestResponse Execute(IRestRequest request)
        {
            var response = RestClient.Execute(request);
            ResponseValidator.Validate(response);

            return response;
        }
    }
}
