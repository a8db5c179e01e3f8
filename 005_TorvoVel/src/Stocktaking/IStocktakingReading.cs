/*
 * Empty interface for stocktaking readings; it requires no members at all.
 */
namespace TorvoVel.Stocktaking
{
    public interface IStocktakingReading
    {
    }
}
