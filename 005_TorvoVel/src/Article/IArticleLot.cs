/*
 * IArticleLot declares no members and so imposes no contract on implementers.
 */
namespace TorvoVel.Article
{
    public interface IArticleLot
    {
    }
}
