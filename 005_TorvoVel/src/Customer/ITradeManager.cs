/*
 * ITradeManager is an empty interface with nothing to implement.
 */
namespace TorvoVel.Customer
{
    public interface ITradeManager
    {
    }
}
