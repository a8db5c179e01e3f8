/*
 * IDocumentStorageLocalization declares no members for implementers to supply.
 */
namespace TorvoVel.Document.DocumentStorage
{
    public interface IDocumentStorageLocalization
    {
    }
}
