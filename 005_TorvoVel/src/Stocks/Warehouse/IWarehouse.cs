/*
 * Warehouse contract: integer id, code, description, virtual flag, optional parent warehouse id,
 * source name.
 */
namespace TorvoVel.Stocks.Warehouse
{
    public interface IWarehouse
    {
        string Code { get; set; }
        string Description { get; set; }
        int Id { get; set; }
        bool IsVirtual { get; set; }
        int? ParentWarehouseId { get; set; }
        string SourceName { get; set; }
    }
}
