/*
 * Empty interface for courier data; implementing it requires no members.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierData
    {
    }
}
