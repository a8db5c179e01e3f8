/*
 * A folder listing. Unlike the file listing, Parent reads name, and the property called Files
 * reads the folders field.
 */
using System.Collections.Generic;
using RestSharp.Deserializers;

namespace IBARDConnector.Structures
{
    public class RemoteFoldersListResponse
    {
        [DeserializeAs(Name = "name")]
        public string Parent { get; set; }
        [DeserializeAs(Name = "parentId")]
        public long ParentId { get; set; }
        [DeserializeAs(Name = "folders")]
        public List<RemoteFolder> Files { get; set; }
    }
}
