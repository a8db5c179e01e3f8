/*
 * Contract exposing a read-write decimal Quantity and nothing else at all.
 */
namespace TorvoVel.Stocks
{
    public interface IStock
    {
        decimal Quantity { get; set; }
    }
}
