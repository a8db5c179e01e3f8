/*
 * Stock entry extended with the article's identification and lot data, plus display strings built
 * on demand from the current field values. The copy constructor clones one entry and gives the
 * clone its own variation collections. The HTML item text comes from a static template that every
 * instance shares.
 */
using TorvoVel.Stocks;
using System;
using System.Collections.Generic;

namespace TorvoVel.Article.Implementation
{
    public class ArticleIdentificationStock : Stock, IArticleIdentificationStock
    {
        public ArticleIdentificationStock()
        {
        }

        /// <summary>
        /// Copies only the members listed below; members inherited from Stock, such as Quantity and
        /// WarehouseLocalization, are not assigned here and keep what the Stock default constructor
        /// gives them. A null source throws on the first access.
        /// </summary>
        public ArticleIdentificationStock(ArticleIdentificationStock source)
        {
            this.ArticleCode = source.ArticleCode;
            this.ArticleEan = source.ArticleEan;
            this.ArticleName = source.ArticleName;
            // The variation list and dictionary are copied into new collections, so edits on the
            // copy don't reach the source; a null collection stays null.
            if (source.ArticleVariationFieldNameList != null)
            {
                this.ArticleVariationFieldNameList = new List<string>(source.ArticleVariationFieldNameList);
            }
            if (source.ArticleVariationList != null)
            {
                this.ArticleVariationList = new Dictionary<string, string>(source.ArticleVariationList);
            }

            this.ArticleLotFeaturesDisplay = source.ArticleLotFeaturesDisplay;
            this.ArticleLotExpirationDate = source.ArticleLotExpirationDate;
            this.ArticleLotSerialNumber = source.ArticleLotSerialNumber;
            this.ArticleLotNumber = source.ArticleLotNumber;
            this.ArticleLotProductionDate = source.ArticleLotProductionDate;
            this.LotEnabled = source.LotEnabled;
            this.WarehouseWarehouseRegionWarehouseId = source.WarehouseWarehouseRegionWarehouseId;
            this.PackingField = source.PackingField;
            this.DeliveryField = source.DeliveryField;
            this.AssemblingField = source.AssemblingField;
            this.HighRackField = source.HighRackField;
            this.PriorityReleaseField = source.PriorityReleaseField;
            this.ParentLocalization = source.ParentLocalization;
        }

        public string ArticleCode { get; set; }

        public string ArticleEan { get; set; }

        public string ArticleName { get; set; }

        public List<string> ArticleVariationFieldNameList { get; set; }

        public Dictionary<string, string> ArticleVariationList { get; set; }

        /// <summary>
        /// Public static template that may contain {ArticleCode}, {ArticleName}, {ArticleEan} and
        /// {QuantityDisplay}; changing it changes the output of every instance.
        /// </summary>
        public static string ItemHtmlDisplayStringFormat = "<b>{ArticleCode}</b> - {ArticleName}";

        public string ItemHtmlDisplay
        {
            get
            {
                // Each placeholder is replaced in turn: with code A1 and name Bolt the default
                // template gives <b>A1</b> - Bolt, and a null value removes its placeholder.
                return ArticleIdentificationStock.ItemHtmlDisplayStringFormat.Replace("{ArticleCode}", this.ArticleCode).Replace("{ArticleName}", this.ArticleName).Replace("{ArticleEan}", this.ArticleEan).Replace("{QuantityDisplay}", this.QuantityDisplay);
            }
        }

        public string QuantityDisplay
        {
            get
            {
                // Shows at most four decimals and drops trailing zeros in the current culture:
                // 12.50 gives 12.5, 3.0000 gives 3 and 1.23456 rounds to 1.2346.
                return this.Quantity.ToString("0.####");
            }
        }

        public string ArticleLotFeaturesDisplay { get; set; }
        public DateTime? ArticleLotExpirationDate { get; set; }
        public DateTime? ArticleLotProductionDate { get; set; }
        public string ArticleLotSerialNumber { get; set; }
        public string ArticleLotNumber { get; set; }
        public bool LotEnabled { get; set; }
        public int? WarehouseWarehouseRegionWarehouseId { get; set; }
        public bool? PackingField { get; set; }
        public bool? DeliveryField { get; set; }
        public bool? AssemblingField { get; set; }
        public bool? HighRackField { get; set; }
        public bool? PriorityReleaseField { get; set; }
        public string ParentLocalization { get; set; }


        public string WarehouseLocalizationDisplay
        {
            get
            {
                // Adds the parent location in brackets only when it has visible text, so A-01 with
                // parent R1 gives A-01 (R1), and a blank parent gives just A-01.
                if (!string.IsNullOrWhiteSpace(this.ParentLocalization))
                {
                    return this.WarehouseLocalization + " (" + this.ParentLocalization + ")";
                }

                return this.WarehouseLocalization;
            }
        }

        public override string ToString()
        {
            // Joins location and quantity, for example A-01 (R1): 12.5.
            return this.WarehouseLocalizationDisplay + ": " + this.QuantityDisplay;
        }
    }
}
