/*
 * Plain record that pairs an article code with a customer and the price that customer gets for it.
 */
namespace TorvoVel.Article.Implementation
{
    public class ArticleDiscountItem : IArticleDiscountItem
    {
        public string ArticleCode { get; set; }
        public string CustomerCode { get; set; }
        public string CustomerName { get; set; }
        public string CustomerEmail { get; set; }
        public decimal Price { get; set; }
    }
}
