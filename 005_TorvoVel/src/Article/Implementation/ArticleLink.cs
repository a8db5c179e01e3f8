/*
 * Maps an article to an external article id and variant id within one storage, which is held both
 * as an object and by id.
 */
using System;
using System.Runtime.Serialization;

namespace TorvoVel.Article.Implementation
{
    /// <summary>
    /// KnownType lets a data contract serializer resolve ArticleStorage objects behind the
    /// interface-typed property.
    /// </summary>
    [Serializable]
    [KnownType(typeof(ArticleStorage))]
    public class ArticleLink : IArticleLink
    {
        public int Id { get; set; }
        public int ArticleId { get; set; }

        public string ExternalArticleId { get; set; }
        public string ExternalVariantId { get; set; }

        public IArticleStorage ArticleStorage { get; set; }
        public int ArticleStorageId { get; set; }
    }
}
