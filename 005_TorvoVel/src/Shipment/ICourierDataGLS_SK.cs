/*
 * Empty interface for GLS_SK courier data; it declares no members.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierDataGLS_SK
    {
    }
}
