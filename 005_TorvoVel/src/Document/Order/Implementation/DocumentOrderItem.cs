using TorvoVel.Article;
using TorvoVel.Attribute;
using TorvoVel.Vats;
using System;
using System.Collections.Generic;

namespace TorvoVel.Document.Order.Implementation
{
    /// <summary>
    /// Pozycja zamówienia odbiorcy.
    /// </summary>
    [Serializable]
    public class DocumentOrderItem : IDocumentOrderItem, IArticleIdentification
    {
        /// <summary>
        /// Id pozycji w DMS.
        /// </summary>
        public int? Id { get; set; }

        /// <summary>
        /// When null, the article can be looked up from ArticleVariationList, using the fields in
        /// ArticleVariationFieldNameList.
        /// </summary>
        public long? ArticleId { get; set; }

        public string ArticleCode { get; set; }

        public string ArticleName { get; set; }

        /// <summary>
        /// Kod EAN.
        /// </summary>
        public string ArticleEan { get; set; }

        /// <summary>
        /// Opis pozycji.
        /// </summary>
        public string ItemDescription { get; set; }

        /// <summary>
        /// Jednostka miary głowna.
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// Jednostka miary druga.
        /// </summary>
        public string AdditionalUnit { get; set; }

        /// <summary>
        /// Ilość główna.
        /// </summary>
        public decimal? Quantity { get; set; }

        /// <summary>
        /// Ilość w jednostce miary drugiej.
        /// </summary>
        public decimal? AdditionalUnitQuantity { get; set; }

        /// <summary>
        /// Price, Value, PriceBeforeDiscount and PriceDiscountPercent are all nullable; null means
        /// the value was not sent, not zero.
        /// </summary>
        public decimal? Price { get; set; }

        public decimal? Value { get; set; }

        public decimal? PriceBeforeDiscount { get; set; }

        public decimal? PriceDiscountPercent { get; set; }

        /// <summary>
        /// Kod waluty pozycji.
        /// </summary>
        public string CurrencyCode { get; set; }

        /// <summary>
        /// Tax rate for the item; may be null when the rate was not sent.
        /// </summary>
        public IVatRate VatRate { get; set; }

        public List<IAttribute> AttributeList { get; set; }

        /// <summary>
        /// Licznik przelicznika waluty.
        /// </summary>
        public int? CurrencyRateNumerator { get; set; }

        /// <summary>
        /// Mianownik przelicznika waluty.
        /// </summary>
        public int? CurrencyRateDenominator { get; set; }

        /// <summary>
        /// Czy przeliczyć z jednostki miary zamówienia na podstawową jednoskę miary artykułu.
        /// </summary>
        public bool ConvertToArticleSalesUnit { get; set; }

        /// <summary>
        /// Lista pól artykułów na podstawie, którego ma zostać znaleziony właściwy indeks ArticleId o ile to pole nie ma
        /// ustawionej wartości.
        /// </summary>
        public List<string> ArticleVariationFieldNameList { get; set; }

        /// <summary>
        /// Lista pól artykułu mogących być częścią zmienną (wyróżnikiem) artykułu. Na podstawie tych pól zostanie
        /// wybrany właściwy indeks ArticleId.
        /// </summary>
        public Dictionary<string, string> ArticleVariationList { get; set; }

        /// <summary>
        /// Cena brutto na pozycji zamówienia
        /// </summary>
        public decimal? PriceGross { get; set; }

        /// <summary>
        /// Cena netto na pozycji zamówienia
        /// </summary>
        public decimal? PriceNet { get; set; }

        /// <summary>
        /// Kod magazynu dla pozycji dokumentu.
        /// </summary>
        public string WarehouseCode { get; set; }

        /// <summary>
        /// Id magazynu dla pozycji dokumentu.
        /// </summary>
        public int? WarehouseId { get; set; }

        /// <summary>
        /// Quantity not yet delivered; null when not reported.
        /// </summary>
        public decimal? UnrealizedQuantity { get; set; }

        /// <summary>
        /// ForeignBatchId and ArticleSetId are nullable; null means not set.
        /// </summary>
        public int? ForeignBatchId { get; set; }

        public int? ArticleSetId { get; set; }
    }
}
