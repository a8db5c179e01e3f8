/*
 * Empty interface for Europaczka courier data; it declares no members.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierDataEuropaczka
    {
    }
}
