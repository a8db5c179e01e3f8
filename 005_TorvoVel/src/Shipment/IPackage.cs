/*
 * Empty interface for packages; implementing it requires no members at all.
 */
namespace TorvoVel.Shipment
{
    public interface IPackage
    {
    }
}
