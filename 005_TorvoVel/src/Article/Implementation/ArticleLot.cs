/*
 * Serializable lot of an article with creation, production and expiration dates, a serial number,
 * a lot number and a Udi; every field is optional.
 */
using System;

namespace TorvoVel.Article.Implementation
{
    [Serializable]
    public class ArticleLot : IArticleLot
    {
        public int? Id { get; set; }
        public int? ArticleId { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? ExpirationDate { get; set; }

        public string SerialNumber { get; set; }
        public string LotNumber { get; set; }

        public DateTime? ProductionDate { get; set; }
        public string Udi { get; set; }
    }
}
