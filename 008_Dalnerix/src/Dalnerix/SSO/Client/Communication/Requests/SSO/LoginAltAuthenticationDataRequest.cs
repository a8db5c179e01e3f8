/*
 * Login-alt request body that Json.NET writes as an authenticateData object next to a deviceData
 * object.
 */
namespace Dalnerix.SSO.Client.Communication.Requests.SSO
{
    using Newtonsoft.Json;
    using System.Reflection;

    [Obfuscation(Exclude = true)]
    internal class LoginAltAuthenticationDataRequest
    {
        [JsonProperty("authenticateData")]
        public LoginAltAuthenticateData LoginAltAuthenticateData { get; set; }

        [JsonProperty("deviceData")]
        public LoginAltDeviceData LoginAltDeviceData { get; set; }
    }
}
