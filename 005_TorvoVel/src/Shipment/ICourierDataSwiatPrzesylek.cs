/*
 * Empty interface for SwiatPrzesylek courier data; it declares no members.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierDataSwiatPrzesylek
    {
    }
}
