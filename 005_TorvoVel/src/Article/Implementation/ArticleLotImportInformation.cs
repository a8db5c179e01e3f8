/*
 * Carries one imported lot line for an article: its code, a warehouse location address, a
 * quantity, the serial number, lot number and UDI, optional production and expiration dates, and
 * lot feature values.
 */
using TorvoVel.Attribute.Implementation;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TorvoVel.Article.Implementation
{
    [Serializable]
    [KnownType(typeof(ArticleLotFeature))]
    public class ArticleLotImportInformation : IArticleLotImportInformation
    {
        public string ArticleCode { get; set; }
        public string WarehouseLocalizationAddress { get; set; }
        /// <summary>
        /// Non-nullable, so a quantity that was never set reads as 0.
        /// </summary>
        public decimal Quantity { get; set; }
        public string SerialNumber { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public List<ArticleLotFeature> ArticleLotFeatures { get; set; }
        public DateTime? ProductionDate { get; set; }
        public string LotNumber { get; set; }
        public string Udi { get; set; }
    }
}
