/*
 * Empty interface for Fedex courier data; it declares no members.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierDataFedex
    {
    }
}
