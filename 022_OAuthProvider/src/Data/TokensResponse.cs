/*
 * Holds the result of a token fetch or refresh: on success the access and refresh tokens with
 * expiry, scopes and provider; on failure a status and a message.
 */
using System;

namespace OAuthProvider.Data
{
    public class TokensResponse
    {
        public ERequestStatus Status { get; set; }
        public TokenViewModel Tokens { get; set; }
        public string Message { get; set; }
    }

    public class TokenViewModel
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public DateTime ValidTo { get; set; }
        public string Scopes { get; set; }
        public string Provider { get; set; }
    }
}
