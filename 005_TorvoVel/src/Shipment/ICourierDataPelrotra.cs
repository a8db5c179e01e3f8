/*
 * Empty interface for Pelrotra courier data; it declares no members.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierDataPelrotra
    {
    }
}
