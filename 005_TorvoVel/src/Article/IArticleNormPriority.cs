/*
 * IArticleNormPriority declares no members for implementers to supply.
 */
namespace TorvoVel.Article
{
    public interface IArticleNormPriority
    {
    }
}
