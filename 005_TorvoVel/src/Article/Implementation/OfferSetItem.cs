/*
 * One entry of an offer set: an article, how many of it are included, and whether it is the main
 * item.
 */
namespace TorvoVel.Article.Implementation
{
    public class OfferSetItem : IOfferSetItem
    {
        public IArticle Article { get; set; }

        public int Quantity { get; set; }

        public bool IsMain { get; set; }
    }
}
