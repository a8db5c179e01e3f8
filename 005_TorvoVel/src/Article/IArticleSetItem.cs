/*
 * IArticleSetItem is empty, so implementing it needs no extra members.
 */
namespace TorvoVel.Article
{
    public interface IArticleSetItem
    {
    }
}
