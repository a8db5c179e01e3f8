/*
 * IArticleGroupNode declares no members, so any class can implement it freely.
 */
namespace TorvoVel.Article
{
    public interface IArticleGroupNode
    {
    }
}
