/*
 * One code and value pair attached to an article lot through its id.
 */
using System;

namespace TorvoVel.Article.Implementation
{
    [Serializable]
    public class ArticleLotFeature : IArticleLotFeature
    {
        public int? Id { get; set; }
        public int? ArticleLotId { get; set; }
        public string Code { get; set; }
        public string Value { get; set; }
    }
}
