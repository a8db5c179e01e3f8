/*
 * Plain container of the values that identify an article: numeric id, code, EAN, name and
 * variation data. It has no behavior. ArticleVariationFieldNameList and ArticleVariationList stay
 * null until assigned, since neither the empty constructor nor the properties create them.
 */
using System.Collections.Generic;

namespace TorvoVel.Article.Implementation
{
    public class ArticleIdentification : IArticleIdentification
    {
        public ArticleIdentification()
        { }

        #region IArticleIdentification Members

        public string ArticleEan
        {
            get;
            set;
        }

        public string ArticleCode
        {
            get;
            set;
        }

        public long? ArticleId
        {
            get;
            set;
        }

        public string ArticleName
        {
            get;
            set;
        }

        public List<string> ArticleVariationFieldNameList
        {
            get;
            set;
        }

        public Dictionary<string, string> ArticleVariationList
        {
            get;
            set;
        }

        #endregion
    }
}
