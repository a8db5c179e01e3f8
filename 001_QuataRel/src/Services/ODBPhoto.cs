/*
 * Serializable record pairing a photo's bytes and file name with its document id.
 */
using System.Runtime.Serialization;

namespace QuataRel.Services
{
    [DataContract]
    public class ODBPhoto
    {
        [DataMember]
        public int DocumentId { get; set; }

        [DataMember]
        public byte[] PhotoData { get; set; }

        [DataMember]
        public string FileName { get; set; }
    }
}
