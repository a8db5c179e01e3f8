/*
 * Data carriers for stored files. BinaryData holds a file's content bytes or URL with its name,
 * extension, size, version and link ids, and BinaryDataUrl ties a binary-data id and an
 * integration id to a URL; nullable properties stay null until a caller sets them.
 */
using TorvoVel.Enums;

namespace TorvoVel.BinaryData
{
    [System.Serializable]
    public class BinaryData : IBinaryData
    {
        public BinaryDataTypes BinaryDataType { get; set; }
        public byte[] FileContent { get; set; }
        public string FileContentURL { get; set; }
        public string FileExtension { get; set; }
        public string FileName { get; set; }
        public string FileNameWithoutExtension { get; set; }
        public int? Id { get; set; }
        public int? Order { get; set; }
        public int? Size { get; set; }
        public bool? Thumbnail { get; set; }
        public int? Version { get; set; }
        public int? ForeignId { get; set; }
        public int? ArticleId { get; set; }                
    }

    public class BinaryDataUrl : IBinaryDataUrl
    {
        public int Id { get; set; }
        public int BinaryDataId { get; set; }
        public int IntegrationId { get; set; }        
        public string Url { get; set; }
    }    
}
