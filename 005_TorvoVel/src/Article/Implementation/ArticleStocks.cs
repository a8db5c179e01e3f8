/*
 * Groups the stock entries of one article, identified by id, code, EAN, name and variation fields,
 * with an optional reference to the full Article. Every property is a plain auto-property, so none
 * of them invokes the base-class change tracking.
 */
using TorvoVel.Main.Implementation;
using TorvoVel.Stocks;
using System;
using System.Collections.Generic;

namespace TorvoVel.Article.Implementation
{
    [Serializable]
    public class ArticleStocks : WelbelioBusinessObject, IArticleStocks
    {
        #region IArticleStocks Members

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

        /// <summary>
        /// Null until assigned; nothing in this class creates the list.
        /// </summary>
        public List<IStock> StockList
        {
            get;
            set;
        }

        public List<string> ArticleVariationFieldNameList
        {
            get;
            set;
        }

        public IArticle Article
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
