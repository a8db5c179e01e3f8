/*
 * IArticleIdentificationStockLot declares nothing and so acts only as a type tag.
 */
namespace TorvoVel.Article
{
    public interface IArticleIdentificationStockLot
    {
    }
}
