/*
 * A folder entry whose id and name are read from the fileId and name fields.
 */
using RestSharp.Deserializers;

namespace IBARDConnector.Structures
{
    public class RemoteFolder
    {        
        [DeserializeAs(Name = "fileId")]
        public long Id { get; set; }
        [DeserializeAs(Name = "name")]
        public string Name { get; set; }
    }
}
