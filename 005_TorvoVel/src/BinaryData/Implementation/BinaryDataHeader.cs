/*
 * Carries the same descriptive fields as BinaryData but no FileContent bytes, so a file's metadata
 * and content URL can be passed around without the content itself; it has no logic.
 */
using TorvoVel.Enums;
using System;

namespace TorvoVel.BinaryData.Implementation
{
    public class BinaryDataHeader : IBinaryDataHeader
    {
        public int? Order { get; set; }
        public int? Id { get; set; }
        public string FileName { get; set; }
        public string FileNameWithoutExtension { get; set; }
        public string FileExtension { get; set; }        
        public int? Size { get; set; }
        public int? Version { get; set; }
        public BinaryDataTypes BinaryDataType { get; set; }
        public string FileContentURL { get; set; }        
        public bool? Thumbnail { get; set; }
        public int? ForeignId { get; set; }
        public int? ArticleId { get; set; }
    }
}
