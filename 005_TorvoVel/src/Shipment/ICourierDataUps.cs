/*
 * Empty interface for Ups courier data; it declares no members.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierDataUps
    {
    }
}
