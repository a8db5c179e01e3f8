/*
 * Empty interface for Kex courier data; it declares no members.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierDataKex
    {
    }
}
