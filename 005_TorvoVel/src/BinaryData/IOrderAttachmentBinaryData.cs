/*
 * IOrderAttachmentBinaryData has an empty body with nothing to implement.
 */
namespace TorvoVel.BinaryData
{
    public interface IOrderAttachmentBinaryData
    {
    }
}
