/*
 * Device part of a login-alt request, nested under deviceData and serialized with the keys uuid
 * and type.
 */
namespace Dalnerix.SSO.Client.Communication.Requests.SSO
{
    using Newtonsoft.Json;
    using System.Reflection;

    [Obfuscation(Exclude = true)]
    internal class LoginAltDeviceData
    {
        [JsonProperty("uuid")]
        public string Uuid { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }
}
