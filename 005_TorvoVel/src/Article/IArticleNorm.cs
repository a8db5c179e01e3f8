/*
 * IArticleNorm is empty, so implementing it adds no required members.
 */
namespace TorvoVel.Article
{
    public interface IArticleNorm
    {
    }
}
