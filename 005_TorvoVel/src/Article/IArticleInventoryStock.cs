/*
 * IArticleInventoryStock declares no members, so any class may implement it as is.
 */
namespace TorvoVel.Article
{
    public interface IArticleInventoryStock
    {
    }
}
