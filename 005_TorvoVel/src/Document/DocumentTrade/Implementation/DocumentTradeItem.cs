/*
 * A plain data holder for one trade document line: quantity, unit, descriptions, the article's
 * codes and EAN, and the attributes of the article's group. It has no behaviour or change
 * tracking.
 */
using TorvoVel.Attribute;
using System.Collections.Generic;

namespace TorvoVel.Document.DocumentTrade.Implementation
{
    public class DocumentTradeItem : IDocumentTradeItem
    {
        #region Właściwości

        public int? Id { get; set; }
        /// <summary>
        /// Nullable, so a line may have no quantity set.
        /// </summary>
        public decimal? Quantity { get; set; }
        public string Unit { get; set; }
        public string ItemDescription { get; set; }
        public string ArticleDescription { get; set; }
        public string ArticleCode { get; set; }
        public string ArticleBuyerCode { get; set; }
        public int? ArticleId { get; set; }
        public string ArticleEAN { get; set; }
        public int? ArticleGroupId { get; set; }
        public List<IAttribute> ArticleGroupAttributeList { get; set; }
        public string ArticleName { get; set; }

        #endregion
        #region Konstruktory

        public DocumentTradeItem()
        {
        }

        #endregion
    }
}
