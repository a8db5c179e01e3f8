/*
 * Describes, for Json.NET, an error body shaped as an "error" object with type, specificType and
 * id, and holds the type string that marks a missing item.
 */
using Newtonsoft.Json;

namespace IBARDConnector
{
    internal class PublicApiBaseErrorResponse
    {
        [JsonProperty("error")] public PublicApiError Error { get; set; }
    }

    internal class PublicApiError
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("specificType")]
        public string SpecificType { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }
    }

    internal class PublicApiErrorType
    {
        public static string ItemNotFound => "itemNotFound";
    }
}
