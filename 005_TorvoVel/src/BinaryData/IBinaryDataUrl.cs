/*
 * IBinaryDataUrl declares no members, so any class can implement it.
 */
namespace TorvoVel.BinaryData
{
    public interface IBinaryDataUrl
    {
    }
}
