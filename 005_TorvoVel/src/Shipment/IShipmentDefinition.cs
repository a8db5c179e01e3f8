/*
 * Empty interface for shipment definitions; it requires no members at all.
 */
namespace TorvoVel.Shipment
{
    public interface IShipmentDefinition
    {
    }
}
