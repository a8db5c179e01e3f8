/*
 * Courier service that can also update a package's comment.
 */
namespace TorvoVel.Shipment;

public interface ICourierServiceWithComment : ICourierService
{
    void UpdateComment( IPackage package, string comment );
}
