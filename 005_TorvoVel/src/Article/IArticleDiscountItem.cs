/*
 * One customer-specific price for an article, keyed by article and customer codes.
 */
namespace TorvoVel.Article
{
    public interface IArticleDiscountItem
    {
        string ArticleCode { get; set; }
        string CustomerCode { get; set; }
        string CustomerName { get; set; }
        string CustomerEmail { get; set; }
        decimal Price { get; set; }
    }
}
