/*
 * IDocumentCorrection declares no members and only names a type.
 */
namespace TorvoVel.Document.DocumentOrder
{
    public interface IDocumentCorrection
    {
    }
}
