/*
 * IDocument declares no members, so implementing it requires nothing more.
 */
namespace TorvoVel.Document
{
    public interface IDocument
    {
    }
}
