/*
 * Empty interface linking warehouses to regions; it declares no members.
 */
namespace TorvoVel.Stocks.Warehouse
{
    public interface IWarehouseWarehouseRegion
    {
    }
}
