/*
 * IArticleLink is an empty interface with nothing for implementers to provide.
 */
namespace TorvoVel.Article
{
    public interface IArticleLink
    {
    }
}
