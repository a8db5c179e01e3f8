/*
 * Contract for an article business object. It carries identity and foreign keys, naming,
 * classification by group, attributes, brand and producer, supplier data, VAT rates, net and gross
 * weights with text units, prices, images and attachments, stocks, variants, set items, bulk and
 * alternative units, translations, lot settings, default warehouse localization, shop parameters,
 * marketplace and export flags, and dimensions. ArticleExtensions reads the group path and weight
 * members.
 */
using System;
using System.Collections.Generic;
using TorvoVel.Attribute;
using TorvoVel.BinaryData;
using TorvoVel.Enums;

using TorvoVel.Main;

using TorvoVel.Vats;


namespace TorvoVel.Article
{
    /// <summary>
    /// Inherits from IWelbelioBusinessObject, so an article also satisfies that shared
    /// business-object contract.
    /// </summary>
    public interface IArticle : IWelbelioBusinessObject
    {
        long? Id { get; set; }
        int? ForeignId { get; set; }
        string ForeignCode { get; set; }


        ArticleTypes? ArticleType { get; set; }

        int? ArticleTypeId { get; set; }

        string Code { get; set; }
        string Name { get; set; }

        string FullName { get; set; }
        
        string CatalogCode { get; set; }
        string Description { get; set; }
        string EAN { get; set; }
        IVatRate VatSales { get; set; }

        IVatRate VatPurchase { get; set; }

        string Unit { get; set; }

        int? ArticleUnitId { get; set; }

        /// <summary>
        /// GetFormattedGroupPath expects "/" between levels, and returns a path containing a
        /// backslash-pipe pair unchanged.
        /// </summary>
        string ArticleGroupPath { get; set; }
        long? ArticleGorupId { get; set; }
        long? ArticleGorupForeignId { get; set; }
        string ArticleGroupName { get; set; }
        IList<IArticleGroup> AdditionalArticleGroupList { get; set; }

        IList<IAttribute> AttributeList { get; set; }

        /// <summary>
        /// A separate list from AttributeList, so attributes to delete can be carried next to the
        /// current ones.
        /// </summary>
        IList<IAttribute> AttributeListDeleted { get; set; }

        /// <summary>
        /// Symbol Marki
        /// </summary>
        string BrandCode { get; set; }

        /// <summary>
        /// ID Marki
        /// </summary>
        int? BrandId { get; set; }

        /// <summary>
        /// Symbol Wytwórcy
        /// </summary>
        string ProducerCode { get; set; }

        /// <summary>
        /// ID Wytwórcy
        /// </summary>
        int? ProducerId { get; set; }

        string CodeSWW { get; set; }

        string SupplierCode { get; set; }

        string SupplierDescription { get; set; }

        int? SupplierId { get; set; }

        /// <summary>
        /// The unit text is matched case-insensitively against G, GRAM, DKG, KG, T and TONA. Any
        /// other text makes the converted weight null.
        /// </summary>
        string WeightNetUnit { get; set; }
        decimal? WeightNet { get; set; }

        /// <summary>
        /// The gross weight uses its own unit text, independent of the net unit.
        /// </summary>
        string WeightGrossUnit { get; set; }
        decimal? WeightGross { get; set; }


        int? ExpiriationDate { get; set; }


        IArticlePrice Price { get; set; }

        IArticlePrice CatalogPrice { get; set; }


        IList<IArticlePrice> AdditionalPriceList { get; set; }




        List<IBinaryData> BinaryData { get; set; }

        List<IShopAttachmentBinaryData> ShopAttachments { get; set; }

        List<int> BinaryDataIdList { get; set; }

        IBinaryData BinaryDataThumbnail { get; set; }

        List<IBinaryDataUrl> BinaryDataUrlList { get; set; }

        bool? IsArchive { get; set; }

        DateTime? LastSynchronizationDate { get; set; }

        /// <summary>
        /// Non-nullable, unlike LastSynchronizationDate, so a status always exists even before any
        /// synchronization date is set.
        /// </summary>
        SaveResultStatuses LastSynchronizationStatus { get; set; }

        IArticleStocks Stocks { get; set; }

        List<IArticle> ArticleVariantList { get; set; }

        /// <summary>
        /// zestawu
        /// </summary>
        List<IOfferSetItem> OfferSetItemList { get; set; }

        IList<IArticleBulkUnit> BulkUnits { get; set; }

        IList<IArticleTranslation> ArticleTranslation { get; set; }

        List<IArticleUnit> ArticleUnits { get; set; }

        /// <summary>
        /// Get-only, so implementers supply the value and callers cannot assign it.
        /// </summary>
        bool? HasVariants { get; }

        bool LotEnabled { get; set; }

        int LotSerialNumberRequired { get; set; }

        int LotExpirationDateRequired { get; set; }

        List<IArticleLotFeatureDefinition> ArticleLotFeatureDefinitions { get; set; }

        int? DefaultWarehouseLocalizationId { get; set; }

        decimal? DefaultWarehouseLocalizationQuantityMin { get; set; }

        decimal? DefaultWarehouseLocalizationQuantityMax { get; set; }

        int? StockWarehouseLocaliationId { get; set; }

        string ExternalHash { get; set; }

        IList<IArticleLink> ArticleLinks { get; set; }

        IList<string> ImageLinks { get; set; }

        string SourceName { get; set; }

        int? SourceId { get; set; }

        /// <summary>
        /// Typed as object, like SalesParameters and ParametersDefinitions, so consumers must cast
        /// to whatever shape the implementer stores.
        /// </summary>
        object ParametersV2 { get; set; }


        object SalesParameters { get; set; }
        object ParametersDefinitions { get; set; }

        bool ParametersSourceV2 { get; set; }

        int OfferTypeV2 { get; set; }

        DateTime? ShopCreateDate { get; set; }


        IProductization Productization { get; set; }

        int LotNumberRequired { get; set; }

        int LotProductionDateRequired { get; set; }

        bool? IsGenerateUdi { get; set; }

        IList<IMarketplace> AdditionalMarketplaces { get; set; }

        /// <summary>
        /// Nullable flags, so null is a third state distinct from an explicit false.
        /// </summary>
        bool? ExportArticles_Attribute_Enabled { get; set; }
        bool? ExportArticles_Photos_Enabled { get; set; }
        bool? ExportArticles_Price_Enabled { get; set; }

        bool? IsClosing { get; set; }

        string OfferCode { get; set; }

		decimal? Volume { get; set; }
		decimal? Height { get; set; }
        decimal? Width { get; set; }
        decimal? Length { get; set; }
    }
}
