/*
 * IIntegrationDocumentTriggerMap declares no members, so any class can implement it.
 */
namespace TorvoVel.Integration.Documents
{
    public interface IIntegrationDocumentTriggerMap
    {
    }
}
