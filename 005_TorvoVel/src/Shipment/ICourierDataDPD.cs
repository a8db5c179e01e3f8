/*
 * Empty interface for DPD courier data; it declares no members.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierDataDPD
    {
    }
}
