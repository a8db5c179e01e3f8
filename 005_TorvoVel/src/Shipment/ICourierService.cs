/*
 * Empty interface for courier services; it requires no members at all.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierService
    {
    }
}
