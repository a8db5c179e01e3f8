/*
 * Output holder for a binary-data transformation: the resulting bytes and file name, the id of its
 * source header, and flags named like those in the parameters.
 */
namespace TorvoVel.BinaryData.Implementation
{
    public class BinaryDataTransformResult : IBinaryDataTransformResult
    {
        public string AttributeCodeLink { get; set; }
        public bool? ReplaceByDummyFile { get; set; }
        public int? SourceBinaryDataHeaderId { get; set; }
        public byte[] ByteArray { get; set; }
        public string FileName { get; set; }
        public bool? Thumbnail { get; set; }
    }
}
