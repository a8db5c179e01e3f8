/*
 * Empty interface for international Fedex courier data; declares no members.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierDataFedexInternational
    {
    }
}
