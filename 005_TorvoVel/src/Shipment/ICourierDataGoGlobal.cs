/*
 * Empty interface for GoGlobal courier data; it declares no members.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierDataGoGlobal
    {
    }
}
