/*
 * Empty interface for courier configuration list values; declares no members.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierConfigurationListValue
    {
    }
}
