/*
 * Discount items grouped under the code of their article.
 */
using System.Collections.Generic;

namespace TorvoVel.Article
{
    public interface IArticleDiscountList
    {
        string ArticleCode { get; set; }
        List<IArticleDiscountItem> Items { get; set; }
    }
}
