/*
 * IGetDocumentOrderFilter declares no members for implementers to supply.
 */
namespace TorvoVel.Document.Order
{
    public interface IGetDocumentOrderFilter
    {
    }
}
