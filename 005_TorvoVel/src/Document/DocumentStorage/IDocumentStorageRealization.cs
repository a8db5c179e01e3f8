/*
 * IDocumentStorageRealization is empty and serves only as a named type.
 */
namespace TorvoVel.Document.DocumentStorage
{
    public interface IDocumentStorageRealization
    {
    }
}
