/*
 * Empty interface for Olza courier data; it declares no members.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierDataOlza
    {
    }
}
