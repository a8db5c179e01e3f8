/*
 * IDocumentTrade declares no members, so any class can implement it.
 */
namespace TorvoVel.Document.DocumentTrade
{
    public interface IDocumentTrade
    {
    }
}
