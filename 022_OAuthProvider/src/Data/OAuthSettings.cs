/*
 * One settings object is shared by the public wrapper and the service, so setter changes reach
 * every later request.
 */
namespace OAuthProvider.Data
{
    internal class OAuthSettings
    {
        public string BaseUrl { get; set; }
        public string ErpWebServicesAccessToken { get; set; }
        /// <summary>
        /// Milliseconds to wait between token polling attempts.
        /// </summary>
        public int RequestInterval { get; set; } = 5000;
        public int HttpClientTimeout { get; set; } = 5;
        public int RetryCount { get; set; } = 15;
        public string Language { get; set; } = "pl";
    }
}
