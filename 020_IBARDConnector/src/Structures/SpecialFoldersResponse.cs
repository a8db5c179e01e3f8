/*
 * Json.NET shapes for two replies. In the special-folders reply, five folder ids sit nested under
 * specialFolders, each bound by its explicit JSON name. The appdata reply carries only an id.
 */
using Newtonsoft.Json;

namespace IBARDConnector.Structures
{
    public class SpecialFoldersResponse
    {
        [JsonProperty(PropertyName = "specialFolders")]
        public SpecialFolders SpecialFolders { get; set; }
    }

    public class SpecialFolders
    {
        /// <summary>
        /// The root id is read from personalRoot, and a field missing from the reply leaves the
        /// matching id at 0.
        /// </summary>
        [JsonProperty(PropertyName = "personalRoot")]
        public long RootDirectoryId { get; set; }

        [JsonProperty(PropertyName = "mobile")]
        public long MobileDirectoryId { get; set; }

        [JsonProperty(PropertyName = "sync")]
        public long SyncDirectoryId { get; set; }

        [JsonProperty(PropertyName = "home")]
        public long HomeDirectoryId { get; set; }

        [JsonProperty(PropertyName = "appdata")]
        public long AppDataDirectoryId { get; set; }
    }

    public class AppDataResponse
    {
        [JsonProperty(PropertyName = "id")]
        public long Id { get; set; }
    }
}
