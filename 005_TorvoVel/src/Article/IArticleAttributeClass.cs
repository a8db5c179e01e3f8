/*
 * Attribute class linked to an article category by local and foreign id.
 */
using TorvoVel.Attribute;

namespace TorvoVel.Article
{
    public interface IArticleAttributeClass : IAttributeClass
    {
        long? ArticleCategoryId { get; set; }

        long? ForeignArticleCategoryId { get; set; }
    }
}
