/*
 * Fetches discount items by article codes, lists codes to sync, saves items under an offer code,
 * and groups discounts per article id.
 */
using TorvoVel.Main;
using System.Collections.Generic;

namespace TorvoVel.Article
{
    public interface IArticleDiscountItemService
    {
        List<IArticleDiscountItem> GetDiscountItems(List<string> articleCodes);
        List<string> GetArticleCodesToSync();

        ISaveResult Save(List<IArticleDiscountItem> items, string offerCode);

        List<IArticleDiscountList> GetDiscountItemsByArticleId(int ArticleId);
    }
}
