/*
 * Empty interface for Meest courier data; it declares no members.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierDataMeest
    {
    }
}
