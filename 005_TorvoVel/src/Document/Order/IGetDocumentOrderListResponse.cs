/*
 * IGetDocumentOrderListResponse is an empty interface that only names a type.
 */
namespace TorvoVel.Document.Order
{
    public interface IGetDocumentOrderListResponse
    {
    }
}
