/*
 * Serializable record that ties binary data entries and their URLs to one article, given by id,
 * code, EAN and name, along with its variation field names and values.
 */
using TorvoVel.BinaryData;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TorvoVel.Article.Implementation
{
    /// <summary>
    /// KnownType lets a data contract serializer resolve BinaryData objects stored in the
    /// interface-typed list.
    /// </summary>
    [Serializable]
    [KnownType(typeof(BinaryData.BinaryData))]
    public class ArticleBinaryData : IArticleBinaryData, IArticleIdentification
    {
        public int? Id { get; set; }
        public int? BinnaryDataId { get; set; }
        public string ArticleEan { get; set; }
        public string ArticleCode { get; set; }
        public long? ArticleId { get; set; }
        public string ArticleName { get; set; }
        public List<IBinaryData> BinaryDataList { get; set; }
        public List<string> ArticleVariationFieldNameList { get; set; }
        public Dictionary<string, string> ArticleVariationList { get; set; }
        public List<IBinaryDataUrl> BinaryDataUrlList { get; set; }
    }
}
