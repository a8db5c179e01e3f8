/*
 * IArticleStorage has an empty body with nothing for implementers to define.
 */
namespace TorvoVel.Article
{
    public interface IArticleStorage
    {
    }
}
