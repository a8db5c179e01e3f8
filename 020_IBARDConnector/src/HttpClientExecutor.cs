/*
 * Sends JSON requests with HttpClient to the first address in the service list, with a session
 * cookie built from the authenticator and environment, and turns status codes into typed
 * exceptions. Both Execute overloads call Request, which builds a new handler, cookie container
 * and client on every call. They then call ValidateHttpResponse, which lets the response through
 * only for 200 or 201. For 404 and 403 the body is first read as a public API error, so that a
 * more specific exception can replace the generic one.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Dalnerix.SSO.Client.Communication.Responses.SSO;
using IBARDConnector.Authentication;
using IBARDConnector.Exceptions;
using static IBARDConnector.IBARDService;
using Newtonsoft.Json;

namespace IBARDConnector
{
    abstract class HttpClientExecutor
    {
        readonly string _serviceAddress;
        readonly IAuthenticator<String> _authenticator;
        readonly IBARDEnvironment _ibardEnvironment;

        internal HttpClientExecutor(IList<AddresingService> ga, IAuthenticator<String> authenticator, IBARDEnvironment ibardEnvironment)
        {
            _serviceAddress = string.Format("{0}://{1}:{2}{3}", ga[0].Proto, ga[0].Host, ga[0].Port, ga[0].Uri);
            _authenticator = authenticator;
            _ibardEnvironment = ibardEnvironment;
        }

        internal HttpResponseMessage Execute(string requestUrl)
        {
            // ValidateHttpResponse runs outside Request's try block, so its typed exceptions reach
            // the caller and are not wrapped in HttpClientException.
            HttpResponseMessage response = Request(requestUrl, HttpMethod.Get, null);

            ValidateHttpResponse(response);

            return response;
        }

        internal HttpResponseMessage Execute(string url, HttpMethod httpMethod, object data = null)
        {
            HttpResponseMessage response = Request(url, httpMethod, data);

            ValidateHttpResponse(response);

            return response;
        }
        /// <summary>
        /// Any other success code, such as 204 No Content, falls to the default branch and throws.
        /// </summary>
        private void ValidateHttpResponse(HttpResponseMessage response)
        {
            switch (response.StatusCode)
            {
                case HttpStatusCode.OK:
                    break;
                case HttpStatusCode.Created:
                    break;
                case HttpStatusCode.NotFound:
                    // This call can throw ItemNotFoundException first; otherwise the generic
                    // ServiceNotFoundException follows.
                    HandlePublicApiException(response);
                    throw new ServiceNotFoundException("Service is not available");
                case HttpStatusCode.Unauthorized:
                    throw new Exceptions.UnauthorizedAccessException("Invalid session");
                case System.Net.HttpStatusCode.Forbidden:
                    HandleForbiddenStatusCode(response);
                    // This throw is reached when the body parses but its specific type is not
                    // "shareAlreadyExists"; other parse failures throw the same exception inside
                    // the handler.
                    throw new FileAccesDeniedException("Access denied");
                default:
                    // For example, a 500 response gives "An unexpected error occurred: 500 -
                    // InternalServerError".
                    throw new UnexpectedErrorException(string.Format("An unexpected error occurred: {0} - {1}", (int)response.StatusCode, response.StatusCode));
            }
        }

        /// <summary>
        /// The method returns quietly on malformed JSON, an empty or null body, or a missing Error,
        /// so the caller's generic exception then applies. Reading .Result blocks the thread until
        /// the body has been read.
        /// </summary>
        private void HandlePublicApiException(HttpResponseMessage response)
        {
            PublicApiBaseErrorResponse errorResponse;
            try
            {
                errorResponse = JsonConvert.DeserializeObject<PublicApiBaseErrorResponse>(response.Content.ReadAsStringAsync().Result);
            }
            catch (JsonException)
            {
                return;
            }

            if (errorResponse == null || errorResponse.Error == null)
            {
                return;
            }

            if (errorResponse.Error.Type == PublicApiErrorType.ItemNotFound)
            {
                throw new ItemNotFoundException();
            }
        }

        /// <summary>
        /// A null body or a missing Error raises NullReferenceException, which the catch-all turns
        /// into FileAccesDeniedException.
        /// </summary>
        private static void HandleForbiddenStatusCode(HttpResponseMessage response)
        {
            try
            {
                var content = response.Content.ReadAsStringAsync().Result;
                var errorResponse = JsonConvert.DeserializeObject<PublicApiBaseErrorResponse>(content);
                if (errorResponse.Error.SpecificType == "shareAlreadyExists")
                {
                    throw new ShareAlreadyExistsException();
                }
            }
            catch(ShareAlreadyExistsException)
            {
                // This rethrow stops the catch-all below from turning the share conflict into a
                // generic access-denied error.
                throw;
            }
            catch
            {
                throw new FileAccesDeniedException("Access denied");
            }
               
        }

        /// <summary>
        /// The cookie is rebuilt from the authenticator on every call, so the next request uses
        /// whatever session the authenticator holds at that moment.
        /// </summary>
        private HttpResponseMessage Request(string requestUrl, HttpMethod httpMethod, object data)
        {
            HttpClientHandler handler = new HttpClientHandler();
            {
                handler.CookieContainer = new CookieContainer();
                handler.CookieContainer.Add(CookiesManager.CreateCookie(_ibardEnvironment, _authenticator));

                HttpClient httpClient = new HttpClient(handler);
                {
                    try
                    {
                        httpClient.BaseAddress = new Uri(_serviceAddress);
                        httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                        HttpRequestMessage request = new HttpRequestMessage(httpMethod, requestUrl);

                        if (data != null)
                        {
                            request.Content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
                        }

                        // With ResponseHeadersRead, .Result returns as soon as the headers arrive,
                        // and the body is read later by the error handlers or the caller.
                        return httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead).Result;
                    }
                    catch (Exception e)
                    {
                        // Failures from building or sending the request, including the
                        // AggregateException that .Result raises, are wrapped with the original
                        // exception kept as the inner exception.
                        throw new HttpClientException(e.Message, e);
                    }
                }
            }
        }
    }
}
