/*
 * IArticleStocks declares no members and serves only as a type name.
 */
namespace TorvoVel.Article
{
    public interface IArticleStocks
    {
    }
}
