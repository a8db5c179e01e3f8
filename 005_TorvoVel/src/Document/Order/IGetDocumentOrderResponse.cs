/*
 * IGetDocumentOrderResponse declares no members, so implementers owe it nothing.
 */
namespace TorvoVel.Document.Order
{
    public interface IGetDocumentOrderResponse
    {
    }
}
