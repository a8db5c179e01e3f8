/*
 * Identifies an article by EAN, code, nullable numeric id and name, plus variation field names and
 * a string-to-string variation map.
 */
using System.Collections.Generic;

namespace TorvoVel.Article
{
    public interface IArticleIdentification
    {
        string ArticleEan { get; set; }
        string ArticleCode { get; set; }
        long? ArticleId { get; set; }
        string ArticleName { get; set; }
        List<string> ArticleVariationFieldNameList { get; set; }
        Dictionary<string, string> ArticleVariationList { get; set; }
    }
}
