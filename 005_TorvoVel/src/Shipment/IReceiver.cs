/*
 * Empty interface for receivers; implementing it requires no members at all.
 */
namespace TorvoVel.Shipment
{
    public interface IReceiver
    {
    }
}
