/*
 * IBinaryDataTransformParameters declares no members for implementers to supply.
 */
namespace TorvoVel.BinaryData
{
    public interface IBinaryDataTransformParameters
    {
    }
}
