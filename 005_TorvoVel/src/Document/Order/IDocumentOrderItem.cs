/*
 * Order line naming the article by code, EAN, nullable id and name, with a nullable quantity and
 * unit text.
 */
namespace TorvoVel.Document.Order
{
    public interface IDocumentOrderItem
    {
        string ArticleCode { get; set; }
        string ArticleEan { get; set; }
        long? ArticleId { get; set; }
        string ArticleName { get; set; }
        decimal? Quantity { get; set; }
        string Unit { get; set; }
    }
}
