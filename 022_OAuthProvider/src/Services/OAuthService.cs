/*
 * Sends three kinds of GET request to the configured server with Flurl, each carrying the access
 * token as the Authorization header and the language as Accept-Language, and wraps either the JSON
 * reply or the failure in a response object. Settings are read at the moment of each call, so
 * changes made through the shared settings object apply to the next request. Login-URL and refresh
 * calls try once, while the token fetch keeps polling until it succeeds or runs out of attempts.
 */
using Flurl;
using Flurl.Http;
using OAuthProvider.Data;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace OAuthProvider.Services
{
    internal class OAuthService
    {
        /// <summary>
        /// The same instance that OAuthAccess keeps and changes through its setters, so BaseUrl,
        /// token and language are read anew on every request.
        /// </summary>
        private readonly OAuthSettings _settings;

        public OAuthService(OAuthSettings settings)
        {
            _settings = settings;
        }

        public async Task<LoginUrlResponse> GetLoginUrl(string providerInfo, string email, CancellationToken cts)
        {
            var endpoint = $"{_settings.BaseUrl}/oauth/getLoginUrl/";
            try
            {
                // Flurl takes the query keys from the anonymous object's property names, so
                // renaming these properties changes the request the server receives.
                var getLoginUrl = await endpoint.SetQueryParams(new {providerInfo = providerInfo, email = email})
                    .WithHeader("Authorization", _settings.ErpWebServicesAccessToken)
                    .WithHeader("Accept-Language", _settings.Language)
                    .GetJsonAsync<LoginUrlViewModel>(cts);

                var response = new LoginUrlResponse()
                {
                    Status = ERequestStatus.Success,
                    LoginUrlViewModel = getLoginUrl
                };

                return response;
            }
            catch (FlurlHttpException httpException)
            {
                // HttpStatus is null when no response arrived, which maps to 0,
                // NoResponseFromServer; any other code is cast as is, even one the enum does not
                // name, such as 403.
                var response = new LoginUrlResponse()
                {
                    Status = (ERequestStatus)(httpException.Call.HttpStatus ?? 0)
                };

                // Only 0 and 3 get fixed text; every other status, for example 401 or 403, takes
                // the server's response body as the message.
                switch (response.Status)
                {
                    case ERequestStatus.NoResponseFromServer:
                        response.Message = "No response from server";
                        break;

                    case ERequestStatus.UnknownError:
                        response.Message = "Unknown error";
                        break;

                    default:
                        response.Message = await httpException.GetResponseStringAsync();
                        break;
                }

                return response;
            }
        }

        /// <summary>
        /// Asks up to RetryCount times, RequestInterval milliseconds apart, while the user has not
        /// yet signed in; the last failure is reported. HttpClientTimeout is not read here.
        /// </summary>
        public async Task<TokensResponse> FetchTokens(Guid id, CancellationToken cts)
        {
            var endpoint = $"{_settings.BaseUrl}/oauth/fetchTokens/";
            // The loop has no condition: it ends only through the success return or the second
            // catch, which runs once attempt reaches RetryCount. With the defaults of 15 attempts
            // and 5000 ms, that is 14 waits, about 70 seconds of delay plus request time; a
            // RetryCount of 1 or less reports the first failure at once.
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    var tokens = await endpoint.SetQueryParams(new {transactionId = id})
                        .WithHeader("Authorization", _settings.ErpWebServicesAccessToken)
                        .WithHeader("Accept-Language", _settings.Language)
                        .GetJsonAsync<TokenViewModel>(cts);

                    var response = new TokensResponse()
                    {
                        Status = ERequestStatus.Success,
                        Tokens = tokens
                    };

                    return response;
                }
                catch (FlurlHttpException) when (attempt < _settings.RetryCount)
                {
                    // Every Flurl failure is retried, whatever its status code; a cancelled token
                    // makes Task.Delay throw TaskCanceledException, which no catch here handles,
                    // so it leaves the method.
                    await Task.Delay(_settings.RequestInterval, cts);
                }
                catch (FlurlHttpException httpException)
                {
                    // Reached only on the final attempt, with the same status mapping as
                    // GetLoginUrl.
                    var response =  new TokensResponse()
                    {
                        Status = (ERequestStatus)(httpException.Call.HttpStatus ?? 0)
                    };

                    switch (response.Status)
                    {
                        case ERequestStatus.NoResponseFromServer:
                            response.Message = "No response from server";
                            break;

                        case ERequestStatus.UnknownError:
                            response.Message = "Unknown error";
                            break;

                        default:
                            response.Message = await httpException.GetResponseStringAsync();
                            break;
                    }

                    return response;
                }
            }
        }

        public async Task<TokensResponse> RefreshToken(string refreshToken, string providerName, CancellationToken cts)
        {
            // A single attempt with no retry; failures are mapped the same way as in GetLoginUrl.
            var endpoint = $"{_settings.BaseUrl}/oauth/refreshToken/";
            try
            {
                var tokens = await endpoint.SetQueryParams(new { refreshToken = refreshToken, providerName = providerName })
                    .WithHeader("Authorization", _settings.ErpWebServicesAccessToken)
                    .WithHeader("Accept-Language", _settings.Language)
                    .GetJsonAsync<TokenViewModel>(cts);

                var response = new TokensResponse()
                {
                    Status = ERequestStatus.Success,
                    Tokens = tokens
                };

                return response;
            }
            catch (FlurlHttpException httpException)
            {
                var response = new TokensResponse()
                {
                    Status = (ERequestStatus)(httpException.Call.HttpStatus ?? 0)
                };

                switch (response.Status)
                {
                    case ERequestStatus.NoResponseFromServer:
                        response.Message = "No response from server";
                        break;

                    case ERequestStatus.UnknownError:
                        response.Message = "Unknown error";
                        break;

                    default:
                        response.Message = await httpException.GetResponseStringAsync();
                        break;
                }

                return response;
            }
        }

        /// <summary>
        /// Returns one setting as text, chosen by number: 1 RetryCount, 2 RequestInterval, 3
        /// HttpClientTimeout, 4 BaseUrl, 5 ErpWebServicesAccessToken, 6 Language; any other number
        /// returns the literal "default".
        /// </summary>
        public string TestSettings(int which)
        {
            switch (which)
            {
                case 1:
                    return _settings.RetryCount.ToString();

                case 2:
                    return _settings.RequestInterval.ToString();

                case 3:
                    return _settings.HttpClientTimeout.ToString();

                case 4:
                    return _settings.BaseUrl;

                case 5:
                    return _settings.ErpWebServicesAccessToken;

                case 6:
                    return _settings.Language;

                default:
                    return "default";
            }
        } 
    }
}
