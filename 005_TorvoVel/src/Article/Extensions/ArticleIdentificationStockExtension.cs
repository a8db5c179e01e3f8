/*
 * Copies a list of stock identifications item by item through the copy constructor.
 */
using TorvoVel.Article.Implementation;
using System.Collections.Generic;
using System.Linq;

namespace TorvoVel.Article.Extensions
{
    public static class ArticleIdentificationStockExtension
    {
        public static List<ArticleIdentificationStock> DeepCopy(this List<ArticleIdentificationStock> list)
        {
            return list.Select(x => new ArticleIdentificationStock(x)).ToList();
        }
    }
}
