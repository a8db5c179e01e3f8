/*
 * Filter and switch set for an article stock lookup by article, warehouse, location, document and
 * lot, with options for ordering, text search and a row limit.
 */
using System.Collections.Generic;

namespace TorvoVel.Article.Implementation
{
    public class ArticleIdentificationStockOptions : IArticleIdentificationStockOptions
    {
        /// <summary>
        /// The id lists start empty instead of null, and WithDetails starts true; every other bool
        /// starts false, every int starts at 0 and every nullable starts null.
        /// </summary>
        public ArticleIdentificationStockOptions() 
        {
            ArticleIds = new System.Collections.Generic.List<int?>();
            WarehouseIds = new System.Collections.Generic.List<int?>();
            WithDetails = true;
        }
        /// <summary>
        /// There is both a single id and an id list for articles and for warehouses; this class
        /// does not keep them in step.
        /// </summary>
        public int ArticleId { get; set; }
        public List<int?> ArticleIds { get; set; }
        public int WarehouseId { get; set; }
        public List<int?> WarehouseIds { get; set; }
        public int WarehouseLocalizationId { get; set; }
        public bool WithReservation { get; set; }
        public bool WithBufferDocuments { get; set; }
        public int? DocumentStorageId { get; set; }
        public Enums.DocumentStorageTypes? DocumentStorageType { get; set; }
        public bool WithDetails { get; set; }
        public bool OrderByDateAsc { get; set; }
        public string SearchForText { get; set; }
        public bool SkipArticleWithoutStock { get; set; }
        public bool ExcludeIgnoredLocalization { get; set; }
        public bool ExcludeSpecialLocalization { get; set; }
        public int? LocalizationMask { get; set; }
        public int? Top { get; set; }
        public bool IncludeArticleLot { get; set; }
        public int? ArticleLotId { get; set; }
        public Enums.DocumentStorageRealizationStates? DocumentStorageRealizationState { get; set; }
        public bool IncludeUnspecifiedLocalization { get; set; }
    }
}
