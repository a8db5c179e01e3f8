/*
 * Groups service address lists by kind, each bound by Json.NET to a short JSON key such as rsync,
 * gg or sso_apps. Every property is an IList<AddresingService>, so one kind can list several
 * entries. A key that is absent from the JSON leaves its property null. The Serializable attribute
 * also allows binary serialization.
 */
namespace Dalnerix.SSO.Client.Communication.Responses.SSO
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class AddresingServiceses
    {
        [JsonProperty("rsync")]
        public IList<AddresingService> Rsync { get; set; }

        /// <summary>
        /// The JSON key gg fills Gateway, so callers use the property name and not the key.
        /// </summary>
        [JsonProperty("gg")]
        public IList<AddresingService> Gateway { get; set; }

        [JsonProperty("ws")]
        public IList<AddresingService> Ws { get; set; }

        /// <summary>
        /// sws and mws fill SecureWebServices and MobileWebServices, which are separate from the
        /// plain ws list.
        /// </summary>
        [JsonProperty("sws")]
        public IList<AddresingService> SecureWebServices { get; set; }

        [JsonProperty("mws")]
        public IList<AddresingService> MobileWebServices { get; set; }

        [JsonProperty("sso")]
        public IList<AddresingService> SSO { get; set; }

        /// <summary>
        /// The JSON key csm fills CsmServices.
        /// </summary>
        [JsonProperty("csm")]
        public IList<AddresingService> CsmServices { get; set; }

        [JsonProperty("profile")]
        public IList<AddresingService> Profile { get; set; }

        /// <summary>
        /// Keys with underscores, such as sso_apps, event_server and public_api, need these
        /// explicit names to match the properties.
        /// </summary>
        [JsonProperty("sso_apps")]
        public IList<AddresingService> SSOApps { get; set; }

        [JsonProperty("event_server")]
        public IList<AddresingService> EventServer { get; set; }

        [JsonProperty("autoupdater")]
        public IList<AddresingService> AutoUpdater { get; set; }

        [JsonProperty("downloader")]
        public IList<AddresingService> Downloader { get; set; }

        [JsonProperty("uploader")]
        public IList<AddresingService> Uploader { get; set; }

        [JsonProperty("public_api")]
        public IList<AddresingService> PublicApi { get; set; }
    }
}
