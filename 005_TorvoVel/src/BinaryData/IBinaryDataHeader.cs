/*
 * IBinaryDataHeader has no members and serves only as a type.
 */
namespace TorvoVel.BinaryData
{
    public interface IBinaryDataHeader
    {
    }
}
