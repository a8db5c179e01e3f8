/*
 * Maps the fileShares field to a single RemoteFile, not a list.
 */
using RestSharp.Deserializers;

namespace IBARDConnector.Structures
{
    class ShareByMeResponse
    {
        [DeserializeAs(Name = "fileShares")]
        public RemoteFile FileShare { get; set; }
    }
}
