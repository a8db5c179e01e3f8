/*
 * Authenticate data for the pre-login alt request, with the keys rid, alt and uuid; unlike the
 * login variant it has no oldAlt.
 */
namespace Dalnerix.SSO.Client.Communication.Requests.SSO
{
    using Newtonsoft.Json;
    using System.Reflection;

    [Obfuscation(Exclude = true)]
    internal class PreLoginAltAuthenticateData
    {
        [JsonProperty("rid")]
        public string Rid { get; set; }

        [JsonProperty("alt")]
        public string Alt { get; set; }

        [JsonProperty("uuid")]
        public string Uuid { get; set; }
    }
}
