/*
 * IArticleNormResupplyResult has no members and only names a type.
 */
namespace TorvoVel.Article
{
    public interface IArticleNormResupplyResult
    {
    }
}
