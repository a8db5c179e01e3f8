/*
 * IArticleUnit declares no members, so implementers owe it nothing.
 */
namespace TorvoVel.Article
{
    public interface IArticleUnit
    {
    }
}
