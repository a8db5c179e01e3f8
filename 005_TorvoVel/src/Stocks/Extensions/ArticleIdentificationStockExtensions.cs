/*
 * Takes a quantity out of the stock entries for one article, drawing on the matching entries in
 * list order.
 */
using TorvoVel.Article.Implementation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvoVel.Stocks.Extensions
{
    public static class ArticleIdentificationStockExtensions
    {
        public static void SubstractStock(this List<ArticleIdentificationStock> stock, decimal quantity, long articleId)
        {
            // Taking 5 from matching entries of 3 and 4 leaves 0 and 2; if matching stock totals
            // less than the quantity, every entry ends at 0 and the rest is dropped.
            foreach (var element in stock.Where(s=>s.ArticleId == articleId))
            {
                decimal q = Math.Min(quantity, element.Quantity);
                quantity -= q;
                element.Quantity -= q;
                if (quantity == 0)
                {
                    return;
                }
            }
        }
    }
}
