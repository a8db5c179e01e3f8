/*
 * Adds no members, so it exposes exactly the identification properties it inherits.
 */
namespace TorvoVel.Article
{
    public interface IArticleTranslation : IArticleIdentification
    {
    }
}
