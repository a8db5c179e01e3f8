/*
 * Holds one price of an article. The article is identified by id, code, name, EAN or variation
 * data, and the price carries a currency, a price name or PriceTypeId, the amount, and net and
 * purchase flags. It extends the same base class as Article. All of its properties are
 * auto-properties, however, so none of them reports changes to that base class.
 */
using TorvoVel.Main.Implementation;
using System;
using System.Collections.Generic;

namespace TorvoVel.Article.Implementation
{
    [Serializable]
    public class ArticlePrice : WelbelioBusinessObject, IArticlePrice
    {
        #region IArticlePrice Members

        public long? ArticleId
        {
            get;
            set;
        }

        public string ArticleCode
        {
            get;
            set;
        }

        public string CurrencyCode
        {
            get;
            set;
        }

        public string PriceName
        {
            get;
            set;
        }

        /// <summary>
        /// Non-nullable, so a price that was never set reads as 0 rather than as missing.
        /// </summary>
        public decimal Value
        {
            get;
            set;
        }

        #endregion

        #region IArticleIdentification Members

        public string ArticleName
        {
            get;
            set;
        }

        public string ArticleEan
        {
            get;
            set;
        }

        #endregion

        #region IArticleIdentification Members

        public int? PriceTypeId
        {
            get;
            set;
        }

        #endregion

        #region IArticleIdentification Members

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

        #region IArticlePrice Members


        /// <summary>
        /// Nullable, so an unknown net basis stays distinct from false. IsPurchase below is a plain
        /// bool and defaults to false.
        /// </summary>
        public bool? IsNet
        {
            get;
            set;
        }

        #endregion

        #region IArticlePrice Members




        public bool IsPurchase
        {
            get;
            set;
        }

        #endregion

        #region IArticlePrice Members

        public Vats.IVatRate VatSales
        {
            get;
            set;
        }

        #endregion
    }
}
