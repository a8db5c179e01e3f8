
/*
 * Request to resupply one article at one location by a decimal quantity.
 */
namespace TorvoVel.Article.Implementation
{
    public class ArticleResupply : IArticleResupply
    {
        public int? ArticleId { get; set; }
        public int? LocalizationId { get; set; }
        public decimal ResupplyQuantity { get; set; }
    }
}
