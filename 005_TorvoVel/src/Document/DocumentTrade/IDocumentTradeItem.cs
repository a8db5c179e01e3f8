/*
 * IDocumentTradeItem has no members for implementers to provide.
 */
namespace TorvoVel.Document.DocumentTrade
{
    public interface IDocumentTradeItem
    {
    }
}
