/*
 * Empty interface for PocztaPolska courier data; it declares no members.
 */
namespace TorvoVel.Shipment
{
    public interface ICourierDataPocztaPolska
    {
    }
}
