/*
 * Properties of a file or folder from the service. Only Name has an explicit JSON name; the rest
 * bind by property name. A missing ParentId or ModificationDate stays null rather than zero.
 */
using System;
using Newtonsoft.Json;

namespace IBARDConnector.Structures
{
    public class FilePropertiesResponse
    {
        public long FileId { get; set; }
        public long? ParentId { get; set; }
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
        public string ContentType { get; set; }
        public bool Folder { get; set; }
        public long Size { get; set; }
        public bool Encrypted { get; set; }
        public bool Damaged { get; set; }
        public DateTime? ModificationDate { get; set; }
        public DateTime CreationDate { get; set; }
        public long Revision { get; set; }
    }
}
