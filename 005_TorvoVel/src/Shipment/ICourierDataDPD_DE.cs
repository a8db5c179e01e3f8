/*
 * Empty interface for DPD_DE courier data; it declares no members.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierDataDPD_DE
    {
    }
}
