/*
 * IArticleLotFeature has an empty body, so implementing it requires no members.
 */
namespace TorvoVel.Article
{
    public interface IArticleLotFeature
    {
    }
}
