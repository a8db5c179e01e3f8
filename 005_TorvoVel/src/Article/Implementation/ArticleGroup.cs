/*
 * Serializable data for one article group in a hierarchy, with local and foreign ids, a path, a
 * level and the owning module account.
 */
using System;

namespace TorvoVel.Article.Implementation
{
    [Serializable]
    public class ArticleGroup : IArticleGroup
    {
        public string Code { get; set; }
        public int? Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The parent can be given by id, by code or by foreign id; nothing here keeps these in
        /// agreement.
        /// </summary>
        public int? ParentId { get; set; }
        public string ParentCode { get; set; }
        public string Path { get; set; }
        public int? ForeignId { get; set; }
        public int? Level { get; set; }
        public int? ForeignParentId { get; set; }
        public int? ModuleAccountId { get; set; }
        public string OriginalIdDownloadedFromIntegrator { get; set; }
        public object Options { get; set; }
        public bool SkipIntegrationIdFiltering { get; set; }
    }
}
