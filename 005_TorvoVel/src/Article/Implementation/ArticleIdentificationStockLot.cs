/*
 * Flat record of one article's integer stock quantity in a warehouse and at an optional location,
 * together with the location's full address.
 */
namespace TorvoVel.Article.Implementation
{
    public class ArticleIdentificationStockLot : IArticleIdentificationStockLot
    {
        public int ArticleId { get; set; }
        public string ArticleCode { get; set; }
        public int WarehouseId { get; set; }
        public int? WarehouseLocalizationId { get; set; }
        public string WarehouseLocalizationFullAddress { get; set; }
        public int Quantity { get; set; }
    }
}
