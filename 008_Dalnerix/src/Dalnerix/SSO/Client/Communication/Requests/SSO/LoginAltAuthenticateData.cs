/*
 * Authenticate part of a login-alt request, which Json.NET serializes with the keys rid, oldAlt
 * and alt.
 */
namespace Dalnerix.SSO.Client.Communication.Requests.SSO
{
    using Newtonsoft.Json;
    using System.Reflection;

    [Obfuscation(Exclude = true)]
    internal class LoginAltAuthenticateData
    {
        [JsonProperty("rid")]
        public string Rid { get; set; }

        [JsonProperty("oldAlt")]
        public string OldAlt { get; set; }

        [JsonProperty("alt")]
        public string Alt { get; set; }
    }
}
