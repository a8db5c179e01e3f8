/*
 * Access token read from the login reply, with AccessToken bound to the access_token JSON field;
 * only AccessToken is sent back, as the authorization header value.
 */
using Newtonsoft.Json;
using RestApiClient.Communication;

namespace RestApiClient.Communication.Response
{
    /// <summary>
    /// Entity that represents access token
    /// </summary>
    public class Token
    {
        /// <summary>
        /// Gets or sets the access token.
        /// </summary>
        /// <value>
        /// The access token.
        /// </value>
        [JsonProperty(PropertyName = "access_token")]
        public string AccessToken { get; set; }

        /// <summary>
        /// Gets the token type.
        /// </summary>
        /// <value>
        /// The token type.
        /// </value>
        [JsonProperty(PropertyName = "token_type")]
        public string TokenType
        {
            // Getter-only and fixed by a resource string, so any token_type in the reply is not
            // stored.
            get
            {
                return Resources.TokenType;
            }
        }
    }
}
