/*
 * Empty interface for PaczkaWRuchu courier data; it declares no members.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierDataPaczkaWRuchu
    {
    }
}
