/*
 * IBinaryDataTransformResult is empty and imposes no required members.
 */
namespace TorvoVel.BinaryData
{
    public interface IBinaryDataTransformResult
    {
    }
}
