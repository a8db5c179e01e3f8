/*
 * Serializable marketplace entry with a price, an added flag, an integration id and untyped sales
 * parameters.
 */
using System;

namespace TorvoVel.Article.Implementation
{
    [Serializable]
    public class Marketplace : IMarketplace
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public IArticlePrice Price { get; set; }

        public bool? Added { get; set; }

        public int? IntegrationId { get; set; }

        public object SalesParameters { get; set; }
    }
}
