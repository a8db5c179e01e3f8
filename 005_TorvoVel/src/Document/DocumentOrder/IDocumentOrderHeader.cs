/*
 * IDocumentOrderHeader has an empty body and imposes no required members.
 */
namespace TorvoVel.Document.DocumentOrder
{
    public interface IDocumentOrderHeader
    {
    }
}
