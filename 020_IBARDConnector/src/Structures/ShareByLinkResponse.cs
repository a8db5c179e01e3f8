/*
 * Result of sharing by link, where ShareId is read from the sharedId field.
 */
using RestSharp.Deserializers;

namespace IBARDConnector.Structures
{
    public class ShareByLinkResponse
    {
        [DeserializeAs(Name = "sharedId")]
        public long ShareId { get; set; }

        [DeserializeAs(Name = "urlHash")]
        public string UrlHash { get; set; }
    }
}
