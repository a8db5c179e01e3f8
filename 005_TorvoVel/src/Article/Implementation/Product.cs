/*
 * Ties one integration type id to a product identifier, with an optional marketplace name.
 */
using TorvoVel.Article;

namespace TorvoVel.Article.Implementation
{
    public class Product : IProduct
    {
        public int IntegrationTypeId { get; set; }
        public string ProductId { get; set; }
        public string Marketplace { get; set; }
    }
}
