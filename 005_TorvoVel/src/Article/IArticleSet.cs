/*
 * IArticleSet declares no members, so it constrains implementers in no way.
 */
namespace TorvoVel.Article
{
    public interface IArticleSet
    {
    }
}
