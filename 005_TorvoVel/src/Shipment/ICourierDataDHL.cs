/*
 * Empty interface for DHL courier data; it declares no members.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierDataDHL
    {
    }
}
