/*
 * Empty interface for WysylamZAllegro courier data; it declares no members.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierDataWysylamZAllegro
    {
    }
}
