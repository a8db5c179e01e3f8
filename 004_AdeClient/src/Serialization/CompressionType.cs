// The compression kinds of the newer serialization classes (CompressedBinaryContainer, Message), missing from the
// first commit; the namespace keeps the name the files use. Zip is the zlib packing Message writes: the same value as
// Compressed, so a container written with it reads back ("zlib") and unpacks.
namespace Serialization
{
    enum CompressionType
    {
        Uncompressed = 0,
        Compressed = 1,
        Zip = Compressed
    }
}
