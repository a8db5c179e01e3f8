/*
 * Empty interface for warehouse regions; it requires no members at all.
 */
namespace TorvoVel.Stocks.Warehouse
{
    public interface IWarehouseRegion
    {
    }
}
