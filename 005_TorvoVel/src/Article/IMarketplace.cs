/*
 * IMarketplace is an empty interface that only names a type.
 */
namespace TorvoVel.Article
{
    public interface IMarketplace
    {
    }
}
