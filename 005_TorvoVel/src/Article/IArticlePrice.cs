/*
 * IArticlePrice declares no members, so any class can implement it unchanged.
 */
namespace TorvoVel.Article
{
    public interface IArticlePrice
    {
    }
}
