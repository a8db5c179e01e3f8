/*
 * Empty interface for couriers; implementing it requires no members at all.
 */
namespace TorvoVel.Shipment
{
    public interface ICourier
    {
    }
}
