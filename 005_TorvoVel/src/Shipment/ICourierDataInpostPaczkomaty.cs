/*
 * Empty interface for InpostPaczkomaty courier data; it declares no members.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierDataInpostPaczkomaty
    {
    }
}
