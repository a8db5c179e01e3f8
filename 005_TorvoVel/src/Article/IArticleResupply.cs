/*
 * IArticleResupply is an empty interface that imposes no required members.
 */
namespace TorvoVel.Article
{
    public interface IArticleResupply
    {
    }
}
