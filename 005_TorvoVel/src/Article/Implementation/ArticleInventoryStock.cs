/*
 * Inventory snapshot for one article, with quantities on hand, under return, in transit and on
 * order, tagged with a receiver, a transaction reference, a date and a release code.
 */
using System;
using System.Runtime.Serialization.Formatters;

namespace TorvoVel.Article.Implementation
{
    public class ArticleInventoryStock : IArticleInventoryStock
    {
        public string GroupReceiverId { get; set; }
        public int ArticleGroupId { get; set; }
        public string TransactionReferenceNumber { get; set; }
        public DateTime InventoryDate { get; set; }
        public string ArticleIdentifier { get; set; }
        public string BuyerPartNumber { get; set; }
        /// <summary>
        /// All four quantities are decimals, so fractional amounts are kept.
        /// </summary>
        public decimal OnHandQuantity { get; set; }
        public decimal RMAQuantity { get; set; }
        public decimal InTransitQuantity { get; set; }
        public decimal OnOrderQuantity { get; set; }
        public string VersionReleaseCode { get; set; }
    }
}
