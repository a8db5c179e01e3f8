/*
 * Groups discount items under the article code they belong to; Items has no default and starts
 * null.
 */
using System.Collections.Generic;

namespace TorvoVel.Article.Implementation
{
    public class ArticleDiscountList : IArticleDiscountList
    {
        public string ArticleCode { get; set; }

        public List<IArticleDiscountItem> Items { get; set; }
    }
}
