/*
 * Empty interface for warehouse localizations; it requires no members at all.
 */
namespace TorvoVel.Stocks.Warehouse
{
    public interface IWarehouseLocalization
    {
    }
}
