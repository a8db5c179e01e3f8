/*
 * One entry in a file listing, bound by RestSharp from the reply's field names. ShareByLink reads
 * the nested link object and stays null when the reply has none.
 */
using System;
using RestSharp.Deserializers;

namespace IBARDConnector.Structures
{
    public class RemoteFile
    {
        [DeserializeAs(Name = "fileId")]
        public long Id { get; set; }
        [DeserializeAs(Name = "name")]
        public string Name { get; set; }
        [DeserializeAs(Name = "folder")]
        public Boolean IsFolder { get; set; }
        [DeserializeAs(Name = "size")]
        public long Size { get; set; }
        [DeserializeAs(Name = "link")]
        public ShareByLinkResponse ShareByLink { get; set; }
    }
}
