/*
 * IArticleIdentificationStock has no members, so implementers take on no required properties.
 */
namespace TorvoVel.Article
{
    public interface IArticleIdentificationStock
    {
    }
}
