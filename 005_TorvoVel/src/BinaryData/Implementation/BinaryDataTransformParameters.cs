/*
 * Settings holder for transforming binary data: file-name format, input and output extensions,
 * optional maximum image width and height, and flags; it has no logic and unset values stay null.
 */
namespace TorvoVel.BinaryData.Implementation
{
    public class BinaryDataTransformParameters : IBinaryDataTransformParameters
    {
        public string FileNameFormat { get; set; }
        public string ExtensionInput { get; set; }
        public string ExtensionOutput { get; set; }
        public int? ImageMaxWidth { get; set; }
        public int? ImageMaxHeight { get; set; }
        public bool? ReplaceByDummyFile { get; set; }
        public string AttributeCodeLink { get; set; }
        public bool? Thumbnail { get; set; }
    }
}
