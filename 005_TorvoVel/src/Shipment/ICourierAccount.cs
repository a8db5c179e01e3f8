/*
 * Empty interface for courier accounts; it requires no members at all.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierAccount
    {
    }
}
