/*
 * IDocumentTradeHeader declares no members and only names a type.
 */
namespace TorvoVel.Document.DocumentTrade
{
    public interface IDocumentTradeHeader
    {
    }
}
