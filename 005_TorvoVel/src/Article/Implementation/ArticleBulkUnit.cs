/*
 * Business object for a bulk packaging unit of an article, with its own code, name and EAN.
 */
using TorvoVel.Main.Implementation;
using System;

namespace TorvoVel.Article.Implementation
{
    [Serializable]
    public class ArticleBulkUnit : WelbelioBusinessObject, IArticleBulkUnit
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string EAN { get; set; }
        /// <summary>
        /// Number of base units of the article that one bulk unit holds.
        /// </summary>
        public decimal QuantityBaseUnit { get; set; }
        public int ArticleId { get; set; }
    }
}
