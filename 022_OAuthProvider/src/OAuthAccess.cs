using OAuthProvider.Data;
using OAuthProvider.Services;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace OAuthProvider
{
    /// <summary>
    /// Entry point for the client. One OAuthSettings instance is shared with the OAuthService, so
    /// setter changes affect every later request.
    /// </summary>
    public class OAuthAccess
    {
        private readonly OAuthService _oAuthService;
        private OAuthSettings _settings;

        /// <summary>
        /// Raised once for each successful GetLoginUrl, on a background thread, with either tokens
        /// or an error status.
        /// </summary>
        public event EventHandler<TokensResponse> TokenFetched;

        /// <summary>
        /// Constructor for OAuthAccess Class
        /// </summary>
        /// <param name="baseUrl">endpoint of microservice API that handles OAuth 2.0 handshake</param>
        /// <param name="erpWebServicesAccessToken">erpWebServicesAccessToken</param>
        public OAuthAccess(string baseUrl, string erpWebServicesAccessToken)
        {
            // Only absolute https URLs are accepted. A null or relative string fails TryCreate and
            // ends up in the same ArgumentException.
            bool result = Uri.TryCreate(baseUrl, UriKind.Absolute, out Uri uriResult)
                          && uriResult.Scheme == Uri.UriSchemeHttps;

            if(!result)
                throw new ArgumentException("Invalid base url", nameof(baseUrl));

            _settings = new OAuthSettings {BaseUrl = baseUrl, ErpWebServicesAccessToken = erpWebServicesAccessToken};
            // The service holds a reference to _settings, not a copy, which is why the setters
            // below need no re-creation.
            _oAuthService = new OAuthService(_settings);
        }

        /// <summary>
        /// Method that gets uri that maps to the login site of specified provider
        /// </summary>
        /// <param name="providerInfo">name of a provider (works for custom providers) </param>
        /// <param name="email">email of a user sent back by API</param>
        /// <param name="cts">cancellation token</param>
        /// <returns><see cref="LoginUrlResponse"/> - response for requesting Uri of login site for specified provider</returns>
        public async Task<LoginUrlResponse> GetLoginUrl(string providerInfo, string email,CancellationToken cts = default(CancellationToken))
        {
            var loginUrlResponseTransaction = await _oAuthService.GetLoginUrl(providerInfo, email, cts);

            var loginResponseTransaction = loginUrlResponseTransaction;

            // Token fetching starts only when the login URL was obtained, so failures return
            // without raising TokenFetched.
            if (loginResponseTransaction.Status == ERequestStatus.Success)
                await Task.Factory.StartNew(async () =>
                {
                    // StartNew with an async lambda returns a Task<Task>, so the await here
                    // completes once the fetch is scheduled, not when it finishes. The caller gets
                    // the URL while the fetch runs on.
                    await FetchTokens(loginResponseTransaction.LoginUrlViewModel.TransactionId, cts);
                }, cts);

            return loginResponseTransaction;
        }

        /// <summary>
        /// Runs detached from the caller; its result reaches the application only through
        /// TokenFetched.
        /// </summary>
        private async Task FetchTokens(Guid id, CancellationToken cts)
        {
            var tokensResponse = await _oAuthService.FetchTokens(id, cts);

            TokenFetched?.Invoke(this, tokensResponse);
        }

        /// <summary>
        /// Method that gets new <see cref="TokensResponse"/> for specified refresh token and provider
        /// </summary>
        /// <param name="refreshToken">token that allows to refresh another one (after it expires)</param>
        /// <param name="providerName">name of a provider (works for custom providers)</param>
        /// <param name="cts">cancellation token</param>
        public async Task<TokensResponse> RefreshToken(string refreshToken, string providerName, CancellationToken cts = default(CancellationToken))
        {
            var tokenResponse = await _oAuthService.RefreshToken(refreshToken, providerName, cts);

            return tokenResponse;
        }

        /// <summary>
        /// Changes OAuthSettings.BaseUrl value
        /// </summary>
        /// <param name="newBaseUrlValue">New base url string value used in package.</param>
        public void SetBaseUrl(string newBaseUrlValue)
        {
            // Same rule as the constructor, so BaseUrl always stays an absolute https URL.
            bool result = Uri.TryCreate(newBaseUrlValue, UriKind.Absolute, out Uri uriResult)
                          && uriResult.Scheme == Uri.UriSchemeHttps;

            if (!result)
                throw new ArgumentException("Invalid base url", nameof(newBaseUrlValue));

            // Takes effect for the next request, including a FetchTokens already in flight if it
            // has not yet built its endpoint.
            _settings.BaseUrl = newBaseUrlValue;
        }

        /// <summary>
        /// Changes OAuthSettings.ErpWebServicesAccessToken value
        /// </summary>
        /// <param name="newTokenValue">New access token string value used in package.</param>
        public void SetErpWebServicesAccessToken(string newTokenValue)
        {
            // Not validated; a null or empty value is sent as the Authorization header as it
            // stands.
            _settings.ErpWebServicesAccessToken = newTokenValue;
        }

        /// <summary>
        /// Changes OAuthSettings.RequestInterval value
        /// </summary>
        /// <param name="newRequestIntervalValue">New RequestInterval value used in package.</param>
        public void SetRequestInterval(int newRequestIntervalValue)
        {
            _settings.RequestInterval = newRequestIntervalValue;
        }

        /// <summary>
        /// Changes OAuthSettings.HttpClientTimeout value
        /// </summary>
        /// <param name="newTimeoutValue">New HttpClientTimeout value used in package.</param>
        public void SetHttpClientTimeout(int newTimeoutValue)
        {
            _settings.HttpClientTimeout = newTimeoutValue;
        }

        /// <summary>
        /// Changes OAuthSettings.RetryCount value
        /// </summary>
        /// <param name="newRetryCountValue">New RetryCount value used in package.</param>
        public void SetRetryCount(int newRetryCountValue)
        {
            _settings.RetryCount = newRetryCountValue;
        }

        /// <summary>
        /// Changes OAuthSettings.Language value
        /// </summary>
        /// <param name="newLanguageValue">New Language value used in package.</param>
        public void SetLanguage(string newLanguageValue)
        {
            _settings.Language = newLanguageValue;
        }
    }
}
