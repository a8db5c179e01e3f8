using Newtonsoft.Json;

namespace RestApiClient.Communication.Requests
{
    /// <summary>
    /// Entity that represents token request for the backup service
    /// </summary>
    public class TokenRequest
    {
        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>
        /// The username.
        /// </value>
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        public string Password { get; set; }

        /// <summary>
        /// Gets the grant type.
        /// </summary>
        /// <value>
        /// The grant type.
        /// </value>
        [JsonProperty(PropertyName = "")]
        public string GrantType { get; set; }

        /// <summary>
        /// Gets or sets the device
        /// </summary>
        public string Device { get; set; }
    }
}
