namespace Dalnerix.SSO.Client.Communication.Responses.SSO
{
    using Newtonsoft.Json;
    using System;

    /// <summary>
    /// This class represents the REST call returning all information about the running service.
    /// </summary>
    [Serializable]
    public class VersionInfo
    {
        /// <summary>
        /// Service description returned by the version call; each property maps one snake_case JSON
        /// key.
        /// </summary>
        [JsonProperty("service")]
        public string Service { get; set; }
        [JsonProperty("platform")]
        public string Platform { get; set; }
        [JsonProperty("platform_version")]
        public string PlatformVersion { get; set; }
        [JsonProperty("platform_arch")]
        public string PlatformArch { get; set; }
        [JsonProperty("app_version")]
        public string AppVersion { get; set; }
        [JsonProperty("lang")]
        public string Lang { get; set; }
    }
}
