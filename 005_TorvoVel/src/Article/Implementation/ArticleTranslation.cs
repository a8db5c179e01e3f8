/*
 * Serializable translation of an article's text into one language, carrying the article's
 * identification and variation data.
 */
using System;
using System.Collections.Generic;

namespace TorvoVel.Article.Implementation
{
    [Serializable]
    public class ArticleTranslation : IArticleTranslation
    {
        public string Dscription { get; set; }

        public string LanguageCode { get; set; }
        public string LanguageName { get; set; }
        public int? LanguageId { get; set; }

        /// <summary>
        /// Implemented explicitly, so ArticleId can be reached only through an
        /// IArticleIdentification reference and not through ArticleTranslation itself.
        /// </summary>
        long? IArticleIdentification.ArticleId { get; set; }

        public string ArticleCode { get; set; }
        public string ArticleName { get; set; }
        public string ArticleEan { get; set; }

        public List<string> ArticleVariationFieldNameList { get; set; }

        public Dictionary<string, string> ArticleVariationList { get; set; }

        public string Name { get; set; }
    }
}
