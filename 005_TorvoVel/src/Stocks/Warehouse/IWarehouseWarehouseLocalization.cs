/*
 * Empty interface linking warehouses to localizations; it declares no members.
 */
namespace TorvoVel.Stocks.Warehouse
{
    public interface IWarehouseWarehouseLocalization
    {
    }
}
