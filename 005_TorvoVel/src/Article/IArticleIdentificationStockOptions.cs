/*
 * IArticleIdentificationStockOptions is an empty interface that only names a type for signatures.
 */
namespace TorvoVel.Article
{
    public interface IArticleIdentificationStockOptions
    {
    }
}
