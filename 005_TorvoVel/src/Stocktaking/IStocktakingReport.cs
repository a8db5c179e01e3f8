/*
 * Empty interface for stocktaking reports; it requires no members at all.
 */
namespace TorvoVel.Stocktaking
{
    public interface IStocktakingReport
    {
    }
}
