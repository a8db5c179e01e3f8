/*
 * Pre-login request body, holding only the authenticateData member and no deviceData.
 */
namespace Dalnerix.SSO.Client.Communication.Requests.SSO
{
    using Newtonsoft.Json;
    using System.Reflection;

    [Obfuscation(Exclude = true)]
    internal class PreLoginAltAuthenticationDataRequest
    {
        [JsonProperty("authenticateData")]
        public PreLoginAltAuthenticateData PreLoginAltAuthenticateData { get; set; }
    }
}
