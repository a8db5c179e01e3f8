/*
 * IBinaryDataFilter declares no members, so implementers owe it nothing.
 */
namespace TorvoVel.BinaryData
{
    public interface IBinaryDataFilter
    {
    }
}
