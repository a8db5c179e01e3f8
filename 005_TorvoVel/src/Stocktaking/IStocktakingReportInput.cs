/*
 * Empty interface for stocktaking report input; it requires no members.
 */
namespace TorvoVel.Stocktaking
{
    public interface IStocktakingReportInput
    {
    }
}
