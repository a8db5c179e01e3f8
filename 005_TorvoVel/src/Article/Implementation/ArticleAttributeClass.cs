/*
 * Attribute class extended with two optional category ids, one local and one foreign.
 */
using System;
using TorvoVel.Attribute.Implementation;

namespace TorvoVel.Article.Implementation
{
    [Serializable]
    public class ArticleAttributeClass : AttributeClass, IArticleAttributeClass
    {
        public long? ArticleCategoryId { get; set; }
        public long? ForeignArticleCategoryId { get; set; }
    }
}
