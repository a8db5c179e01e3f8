/*
 * IDocumentTradeFilter is an empty interface that imposes no required members.
 */
namespace TorvoVel.Document.DocumentTrade
{
    public interface IDocumentTradeFilter
    {
    }
}
