/*
 * Empty interface for package headers; implementing it requires no members.
 */
namespace TorvoVel.Shipment
{
    public interface IPackageHeader
    {
    }
}
