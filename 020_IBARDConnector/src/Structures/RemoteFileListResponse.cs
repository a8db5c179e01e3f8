/*
 * A listing of files under a parent. Parent holds the name from parentName, not an id, and
 * ParentId holds the number.
 */
using System.Collections.Generic;
using RestSharp.Deserializers;

namespace IBARDConnector.Structures
{
    public class RemoteFileListResponse
    {
        [DeserializeAs(Name = "parentName")]
        public string Parent { get; set; }
        [DeserializeAs(Name = "parentId")]
        public long ParentId { get; set; }
        [DeserializeAs(Name = "totalCount")]
        public long TotalCount { get; set; }
        [DeserializeAs(Name = "files")]
        public List<RemoteFile> Files { get; set; }
    }
}
