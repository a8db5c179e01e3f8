/*
 * Empty interface for AllegroOne courier data; it declares no members.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierDataAllegroOne
    {
    }
}
