/*
 * Serializable description of an article storage, with an id, a code, a name and free text.
 */
using System;

namespace TorvoVel.Article.Implementation
{
    [Serializable]
    public class ArticleStorage : IArticleStorage
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
