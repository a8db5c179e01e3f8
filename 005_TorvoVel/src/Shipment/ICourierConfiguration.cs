/*
 * Empty interface for courier configurations; it requires no members at all.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierConfiguration
    {
    }
}
