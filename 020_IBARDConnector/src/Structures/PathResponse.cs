using Newtonsoft.Json;

namespace IBARDConnector.Structures
{
    /// <summary>
    /// Struktura przechowywująca wynik zapytania o folder.
    /// </summary>
    public class PathResponse
    {
        /// <summary>
        /// Identyfikator folderu w systemie IBARD.
        /// </summary>
        [JsonProperty(PropertyName = "fileId")]
        public long FileId { get; set; }

        /// <summary>
        /// Nazwa folderu.
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
    }
}
