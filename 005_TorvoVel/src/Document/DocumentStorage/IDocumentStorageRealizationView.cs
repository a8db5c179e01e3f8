/*
 * IDocumentStorageRealizationView declares no members, so implementers owe it nothing.
 */
namespace TorvoVel.Document.DocumentStorage
{
    public interface IDocumentStorageRealizationView
    {
    }
}
