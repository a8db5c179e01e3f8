/*
 * Empty interface for Omnisell courier data; it declares no members.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierDataOmnisell
    {
    }
}
