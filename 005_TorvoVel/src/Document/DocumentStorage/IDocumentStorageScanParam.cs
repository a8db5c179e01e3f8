/*
 * IDocumentStorageScanParam has an empty body with nothing to implement.
 */
namespace TorvoVel.Document.DocumentStorage
{
    public interface IDocumentStorageScanParam
    {
    }
}
