/*
 * Holds one catalogue article as a serializable business object. It carries identity and codes,
 * names, VAT rates, units, weights and dimensions, prices, stocks, images, variants, lot rules and
 * marketplace offer data. Most properties are plain auto-properties. A subset of setters report
 * changes to the base class by passing EntityStateType.Modified and the property name to
 * SetEntityState, so only those properties take part in change tracking. A few values are computed
 * on every read: IsActive mirrors IsArchive, BinaryDataThumbnail falls back to the BinaryData
 * list, and HasVariants depends on ParametersSourceV2, OfferTypeV2 and the first entry of
 * ArticleVariantList. Fields marked OptionalField may be missing from a serialized stream and then
 * keep their default values.
 */
using TorvoVel.Attribute;
using TorvoVel.Attribute.Implementation;
using TorvoVel.BinaryData;
using TorvoVel.Enums;
using TorvoVel.Main.Implementation;
using TorvoVel.Vats;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using static TorvoVel.Article.Implementation.Article;

namespace TorvoVel.Article.Implementation
{
    /// <summary>
    /// The KnownType attributes name the concrete classes that DataContractSerializer may meet
    /// behind interface-typed members such as bulk units, lot feature definitions, attributes and
    /// links. A new concrete class used in those members needs its own entry here, or data-contract
    /// serialization fails on it.
    /// </summary>
    [Serializable()]
    [KnownType(typeof(ArticleBulkUnit))]
    [KnownType(typeof(ArticleLotFeatureDefinition))]
    [KnownType(typeof(TorvoVel.Attribute.Implementation.Attribute))]
    [KnownType(typeof(ArticleLink))]
    public class Article : WelbelioBusinessObject, IArticle
    {
        #region IArticle Members

        /// <summary>
        /// Nullable, so an article without an assigned key can be told apart from one whose key is
        /// 0.
        /// </summary>
        public long? Id
        {
            get;
            set;
        }

        public int? ForeignId
        {
            get;
            set;
        }

        public string ForeignCode
        {
            get;
            set;
        }

        public ArticleTypes? ArticleType
        {
            get;
            set;
        }

        public int? ArticleTypeId
        {
            get;
            set;
        }

        public string Code
        {
            get;
            set;
        }

        public string CatalogCode
        {
            get;
            set;
        }

        string _eAN;
        public string EAN
        {
            get
            {
                return _eAN;
            }
            set
            {
                // Unlike Name below, this setter flags the object as modified on every assignment,
                // even when the new value equals the old one. It does so before the field is
                // written.
                SetEntityState(EntityStateType.Modified, "EAN");
                this._eAN = value;
            }
        }

        private string _name;

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // Flags a change only when the value differs under ordinary string equality, so
                // assigning the same text, or null over null, leaves the entity state untouched.
                if (value != _name)
                    SetEntityState(EntityStateType.Modified, "Name");

                _name = value;
            }
        }

        public string FullName
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public IVatRate VatSales
        {
            get;
            set;
        }

        public IVatRate VatPurchase
        {
            get;
            set;
        }

        public string Unit
        {
            get;
            set;
        }


        int? _articleUnitId;
        public int? ArticleUnitId
        {
            get
            {
                return _articleUnitId;
            }
            set
            {
                // Nullable comparison: null to a number or back counts as a change, while null to
                // null does not.
                if (_articleUnitId != value)
                    SetEntityState(EntityStateType.Modified, "ArticleUnitId");

                _articleUnitId = value;
            }
        }

        public string ArticleGroupPath
        {
            get;
            set;
        }

        public string ArticleGroupName
        {
            get;
            set;
        }

        /// <summary>
        /// Null until assigned; nothing in this class creates the list.
        /// </summary>
        public List<IArticleUnit> ArticleUnits
        {
            get;
            set;
        }

        public IList<TorvoVel.Attribute.IAttribute> AttributeList
        {
            get;
            set;
        }

        #region V28 17.10.2018

        public IList<IArticleGroup> AdditionalArticleGroupList
        {
            get;
            set;
        }

        #endregion


        public string BrandCode
        {
            get;
            set;
        }

        public string CodeSWW
        {
            get;
            set;
        }

        public string ProducerCode
        {
            get;
            set;
        }

        public int? BrandId
        {
            get;
            set;
        }

        public int? ProducerId
        {
            get;
            set;
        }

        public string SupplierCode
        {
            get;
            set;
        }

        public int? SupplierId
        {
            get;
            set;
        }

        /// <summary>
        /// Public field kept beside its property. OptionalField lets a stream that lacks it still
        /// deserialize, leaving the description null.
        /// </summary>
        [OptionalField()]
        public string _supplierDescription;
        public string SupplierDescription
        {
            get
            {
                return _supplierDescription;
            }
            set
            {
                _supplierDescription = value;
            }
        }

        public string WeightNetUnit
        {
            get;
            set;
        }

        public decimal? WeightNet
        {
            get;
            set;
        }

        public string WeightGrossUnit
        {
            get;
            set;
        }

        /// <summary>
        /// Backing field for WeightGross; a stream without it deserializes with a null gross
        /// weight.
        /// </summary>
        [OptionalField()]
        decimal? _weightGross;
        public decimal? WeightGross
        {
            get
            {
                return _weightGross;
            }
            set
            {
                // The if governs only the SetEntityState call, despite the blank lines, so the
                // assignment below runs for every value.
                if (_weightGross != value)

                    SetEntityState(EntityStateType.Modified, "WeightGross");

                _weightGross = value;
            }
        }

        public int? ExpiriationDate
        {
            get;
            set;
        }

        public IArticlePrice Price
        {
            get;
            set;
        }

        public IList<IArticlePrice> AdditionalPriceList
        {
            get;
            set;
        }

        /// <summary>
        /// Searched by BinaryDataThumbnail whenever no thumbnail has been assigned explicitly.
        /// </summary>
        public List<IBinaryData> BinaryData
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable tri-state: null means the archive flag is unknown, and IsActive passes that
        /// null through unchanged.
        /// </summary>
        private bool? _isArchive;
        public bool? IsArchive
        {
            get
            {
                return _isArchive;
            }
            set
            {
                if (_isArchive != value)
                    SetEntityState(EntityStateType.Modified, "IsArchive");

                _isArchive = value;
            }
        }

        public DateTime? LastSynchronizationDate
        {
            get;
            set;
        }

        public IList<TorvoVel.Attribute.IAttribute> AttributeListDeleted
        {
            get;
            set;
        }

        public SaveResultStatuses LastSynchronizationStatus
        {
            get;
            set;
        }

        public IArticleStocks Stocks
        {
            get;
            set;
        }

        /// <summary>
        /// Each variant is itself an IArticle. HasVariants examines only the first entry and its
        /// AttributeList.
        /// </summary>
        public List<IArticle> ArticleVariantList
        {
            get;
            set;
        }

        public long? ArticleGorupId
        {
            get;
            set;
        }

        public long? ArticleGorupForeignId
        {
            get;
            set;
        }

        /// <summary>
        /// Has no field of its own and is derived entirely from IsArchive. Lifted negation keeps
        /// null as null: IsArchive true gives false, false gives true, and null gives null. Setting
        /// IsActive to false stores IsArchive true through that setter, so change tracking records
        /// it under "IsArchive", not "IsActive".
        /// </summary>
        public bool? IsActive
        {
            get
            {
                return !IsArchive;
            }
            set
            {
                IsArchive = !value;
            }
        }

        public IList<IArticleBulkUnit> BulkUnits
        {
            get;
            set;
        }


        /// <summary>
        /// Holds an explicitly assigned thumbnail. While it is null, the getter searches BinaryData
        /// instead.
        /// </summary>
        IBinaryData _binaryDataThumbnail;

        public IBinaryData BinaryDataThumbnail
        {
            get
            {
                // An explicitly set thumbnail always wins over any BinaryData item marked as a
                // thumbnail.
                if (_binaryDataThumbnail != null)
                    return _binaryDataThumbnail;

                // Returns the first BinaryData element whose Thumbnail is true, or null when there
                // is none. When BinaryData itself is null, the else branch returns the field,
                // which is null at that point. For example, with no explicit value and items
                // [Thumbnail false, Thumbnail true], the second item is returned.
                if (BinaryData != null)
                    return BinaryData.FirstOrDefault(a => a.Thumbnail == true);
                else
                    return _binaryDataThumbnail;
            }
            set
            {
                _binaryDataThumbnail = value;
            }
        }

        public List<int> BinaryDataIdList
        {
            get;
            set;
        }

        public IList<IArticleTranslation> ArticleTranslation
        {
            get;
            set;
        }

        /// <summary>
        /// Added V33.10.4.2.1
        /// </summary>
        [OptionalField()]
        public List<IBinaryDataUrl> _binaryDataUrlList;
        public List<IBinaryDataUrl> BinaryDataUrlList
        {
            get
            {
                return _binaryDataUrlList;
            }
            set
            {
                _binaryDataUrlList = value;
            }
        }

        /// <summary>
        /// Receives the value computed by HasVariants whenever the getter gets past its early
        /// returns. The getter overwrites this field rather than reading it, and there is no
        /// setter.
        /// </summary>
        [OptionalField]
        public bool? _hasVariants;
        /// <summary>
        /// Read-only and recomputed on every read. The result can be true, false or null, where
        /// null means undetermined.
        /// </summary>
        public bool? HasVariants
        {
            get
            {
                // While the V2 parameter source is on, OfferTypeV2 decides directly: 0 gives false
                // and 1 gives true. Any other offer type, or the flag being off, falls through to
                // inspecting the variant list.
                if (ParametersSourceV2)
                {
                    switch (OfferTypeV2)
                    {
                        case 0:
                            return false;
                        case 1:
                            return true;
                    }
                }
                // Returns null when there is no variant list, the list is empty, or its first
                // variant has no attribute list. Only the first variant is ever examined.
                if (this.ArticleVariantList == null || this.ArticleVariantList.Count == 0 || this.ArticleVariantList[0].AttributeList == null)
                    return null;

                // The first three checks repeat the guard above and hold at this point. The result
                // therefore reduces to whether the first variant has at least one attribute and
                // its first attribute is not null. Example: with ParametersSourceV2 false, one
                // variant with an empty AttributeList gives false, and the same variant holding
                // one non-null attribute gives true.
                _hasVariants = ArticleVariantList != null && ArticleVariantList.Count > 0 && ArticleVariantList[0].AttributeList != null &&
                    ArticleVariantList[0].AttributeList.Count > 0 && ArticleVariantList[0].AttributeList[0] != null;

                return _hasVariants;
            }
        }

        [OptionalField()]
        public bool _lotEnabled;
        public bool LotEnabled
        {
            get
            {
                return _lotEnabled;
            }
            set
            {
                // Flags under the name LotEnabled, so the change is recorded under that field
                // name.
                if (value != _lotEnabled)
                    SetEntityState(EntityStateType.Modified, "LotEnabled");

                _lotEnabled = value;
            }
        }

        /// <summary>
        /// This property and LotSerialNumberRequired, LotNumberRequired and
        /// LotProductionDateRequired are ints rather than bools. Each flags a change only when the
        /// number differs. A stream without these fields deserializes them as 0.
        /// </summary>
        [OptionalField()]
        public int _lotExpirationDateRequired;
        public int LotExpirationDateRequired
        {
            get
            {
                return _lotExpirationDateRequired;
            }
            set
            {
                if (value != _lotExpirationDateRequired)
                    SetEntityState(EntityStateType.Modified, "LotExpirationDateRequired");

                _lotExpirationDateRequired = value;
            }
        }

        [OptionalField()]
        public int _lotSerialNumberRequired;
        public int LotSerialNumberRequired
        {
            get
            {
                return _lotSerialNumberRequired;
            }
            set
            {
                if (value != _lotSerialNumberRequired)
                    SetEntityState(EntityStateType.Modified, "LotSerialNumberRequired");

                _lotSerialNumberRequired = value;
            }
        }

        [OptionalField()]
        public List<IArticleLotFeatureDefinition> _aticleLotFeatureDefinitions;
        public List<IArticleLotFeatureDefinition> ArticleLotFeatureDefinitions
        {
            get
            {
                return _aticleLotFeatureDefinitions;
            }
            set
            {
                // Compares list references, not contents. Assigning a different list object flags
                // a change even if it holds the same items, while changing the current list in
                // place flags nothing.
                if (value != _aticleLotFeatureDefinitions)
                    SetEntityState(EntityStateType.Modified, "ArticleLotFeatureDefinitions");

                _aticleLotFeatureDefinitions = value;
            }
        }

        [OptionalField()]
        public int? _defaultWarehouseLocalizationId;
        public int? DefaultWarehouseLocalizationId
        {
            get
            {
                return _defaultWarehouseLocalizationId;
            }
            set
            {
                // This setter and the two quantity setters below flag the entity as modified on
                // every assignment, whether or not the value changed.
                SetEntityState(EntityStateType.Modified, "DefaultWarehouseLocalizationId");
                _defaultWarehouseLocalizationId = value;
            }
        }

        [OptionalField()]
        public decimal? _defaultWarehouseLocalizationQuantityMin;
        public decimal? DefaultWarehouseLocalizationQuantityMin
        {
            get
            {
                return _defaultWarehouseLocalizationQuantityMin;
            }
            set
            {
                SetEntityState(EntityStateType.Modified, "DefaultWarehouseLocalizationQuantityMin");
                _defaultWarehouseLocalizationQuantityMin = value;
            }
        }
        [OptionalField()]
        public decimal? _defaultWarehouseLocalizationQuantityMax;
        public decimal? DefaultWarehouseLocalizationQuantityMax
        {
            get
            {
                return _defaultWarehouseLocalizationQuantityMax;
            }
            set
            {
                SetEntityState(EntityStateType.Modified, "DefaultWarehouseLocalizationQuantityMax");
                _defaultWarehouseLocalizationQuantityMax = value;
            }
        }
        [OptionalField()]
        public int? _stockWarehouseLocaliationId;
        /// <summary>
        /// Plain field with no change tracking, unlike DefaultWarehouseLocalizationId above.
        /// </summary>
        public int? StockWarehouseLocaliationId
        {
            get
            {
                return _stockWarehouseLocaliationId;
            }
            set
            {
                _stockWarehouseLocaliationId = value;
            }
        }

        //V32.10.0.22.0 Artykuły mogą mieć powiązania
        [OptionalField()]
        private string _externalHash;
        /// <summary>
        /// ExternalHash, SourceId, SourceName, ArticleLinks and ImageLinks are stored as given,
        /// with no change tracking. Each deserializes as null when a stream lacks it.
        /// </summary>
        public string ExternalHash
        {
            get
            {
                return _externalHash;
            }
            set
            {
                _externalHash = value;
            }
        }

        //V32.10.0.22.0 Artykuły mogą mieć powiązania
        [OptionalField()]
        private int? _sourceId;
        public int? SourceId
        {
            get
            {
                return _sourceId;
            }
            set
            {
                _sourceId = value;
            }
        }

        //V32.10.0.22.0 Artykuły mogą mieć powiązania
        [OptionalField()]
        private string _sourceName;
        public string SourceName
        {
            get
            {
                return _sourceName;
            }
            set
            {
                _sourceName = value;
            }
        }

        //V32.10.0.22.0 Artykuły mogą mieć powiązania
        [OptionalField()]
        private IList<IArticleLink> _articleLinks;
        public IList<IArticleLink> ArticleLinks
        {
            get
            {
                return _articleLinks;
            }
            set
            {
                _articleLinks = value;
            }
        }

        [OptionalField()]
        private IList<string> _imageLinks;
        public IList<string> ImageLinks
        {
            get
            {
                return _imageLinks;
            }
            set
            {
                _imageLinks = value;
            }
        }

        /// <summary>
        /// ParametersV2, ParametersDefinitions and SalesParameters are typed as Object, so any
        /// value is accepted and nothing in this class checks its shape.
        /// </summary>
        [OptionalField()]
        public Object _parametersV2; // Powinno być JSON-em
        public Object ParametersV2
        {
            get
            {
                return _parametersV2;
            }
            set
            {
                _parametersV2 = value;
            }
        }

        [OptionalField()]
        private Object _parametersDefinitions; // Powinno być JSON-em
        public Object ParametersDefinitions
        {
            get
            {
                return _parametersDefinitions;
            }
            set
            {
                _parametersDefinitions = value;
            }
        }

        /// <summary>
        /// When true, HasVariants takes its answer from OfferTypeV2 instead of the variant list.
        /// This is a plain field with no change tracking, and it defaults to false when a stream
        /// lacks it.
        /// </summary>
        [OptionalField()]
        private bool _parametersSourceV2;
        public bool ParametersSourceV2
        {
            get
            {
                return _parametersSourceV2;
            }
            set
            {
                _parametersSourceV2 = value;
            }
        }

        /// <summary>
        /// Read by HasVariants only while ParametersSourceV2 is true. There, 0 maps to false and 1
        /// maps to true, and any other value falls back to the variant list.
        /// </summary>
        [OptionalField()]
        private int _offerTypeV2;
        public int OfferTypeV2
        {
            get
            {
                return _offerTypeV2;
            }
            set
            {
                _offerTypeV2 = value;
            }
        }

        [OptionalField()]
        private Object _salesParameters; // Powinno być JSON-em
        public Object SalesParameters
        {
            get
            {
                return _salesParameters;
            }
            set
            {
                _salesParameters = value;
            }
        }

        [OptionalField()]
        private IArticlePrice _catalogPrice;
        public IArticlePrice CatalogPrice
        {
            get
            {
                return _catalogPrice;
            }
            set
            {
                _catalogPrice = value;
            }
        }

        [OptionalField()]
        private IProductization _productization;
        public IProductization Productization
        {
            get
            {
                return _productization;
            }
            set
            {
                _productization = value;
            }
        }

        [OptionalField()]
        private int _lotNumberRequired;
        public int LotNumberRequired
        {
            get
            {
                return _lotNumberRequired;
            }
            set
            {
                if (value != _lotNumberRequired)
                    SetEntityState(EntityStateType.Modified, "LotNumberRequired");

                _lotNumberRequired = value;
            }
        }

        [OptionalField()]
        private int _lotProductionDateRequired;
        public int LotProductionDateRequired
        {
            get
            {
                return _lotProductionDateRequired;
            }
            set
            {
                if (value != _lotProductionDateRequired)
                    SetEntityState(EntityStateType.Modified, "LotProductionDateRequired");

                _lotProductionDateRequired = value;
            }
        }

        /// <summary>
        /// Nullable, so a change from null to false or true is flagged, while null to null is not.
        /// </summary>
        [OptionalField()]
        private bool? _isGenerateUdi;
        public bool? IsGenerateUdi
        {
            get
            {
                return _isGenerateUdi;
            }
            set
            {
                if (value != _isGenerateUdi)
                    SetEntityState(EntityStateType.Modified, "IsGenerateUdi");

                _isGenerateUdi = value;
            }
        }

        [OptionalField()]
        decimal? _height;
        /// <summary>
        /// Flags a change only when the nullable value differs. Volume below follows the same
        /// pattern.
        /// </summary>
        public decimal? Height
        {
            get
            {
                return _height;
            }
            set
            {
                if (_height != value)
                    SetEntityState(EntityStateType.Modified, "Height");

                _height = value;
            }
        }

        [OptionalField()]
        private DateTime? _shopCreateDate;
        public DateTime? ShopCreateDate
        {
            get
            {
                return _shopCreateDate;
            }
            set
            {
                _shopCreateDate = value;
            }
        }

        #region v32.10.0.13.7 06.05.2021

        /// <summary>
        /// Uses the backing field _volume, which is declared further down; a change is flagged only
        /// when the value actually differs.
        /// </summary>
        public decimal? Volume
        {
            get
            {
                return _volume;
            }
            set
            {
                if (_volume != value)
                    SetEntityState(EntityStateType.Modified, "Volume");

                _volume = value;
            }
        }

        public IList<IMarketplace> AdditionalMarketplaces
        {
            get;
            set;
        }

        /// <summary>
        /// Backing field for Volume; OptionalField lets a stream without it deserialize with a null
        /// volume.
        /// </summary>
        [OptionalField()]
        decimal? _volume;
        #endregion

        #region v32.10.0.13.7 06.05.2021

        public bool? ExportArticles_Attribute_Enabled
        {
            get;
            set;
        }

        public bool? ExportArticles_Photos_Enabled
        {
            get;
            set;
        }

        public bool? ExportArticles_Price_Enabled
        {
            get;
            set;
        }

        #endregion

        #region Allegro Closing

        public bool? IsClosing
        {
            get;
            set;
        }

        #endregion

        #region Allegro Language and Currency

        [OptionalField()]
        string _offerCode;
        public string OfferCode
        {
            get
            {
                return _offerCode;
            }
            set
            {
                _offerCode = value;
            }
        }

        #endregion

        #region Allegro Warunki handlu

        [OptionalField()]
        private List<IShopAttachmentBinaryData> _shopAttachments;
        public List<IShopAttachmentBinaryData> ShopAttachments
        {
            get
            {
                return _shopAttachments;
            }
            set
            {
                _shopAttachments = value;
            }
        }

        #endregion

        #region Allegro Zestawy

        [OptionalField()]
        private List<IOfferSetItem> _offerSetItemList;
        public List<IOfferSetItem> OfferSetItemList
        {
            get
            {
                return _offerSetItemList;
            }
            set
            {
                _offerSetItemList = value;
            }
        }

        #endregion

        #region v32.10.0.13.7 06.05.2021
        /// <summary>
        /// Width and Length are auto-properties, so unlike Height and Volume their changes are
        /// never reported to SetEntityState.
        /// </summary>
        public decimal? Width
        {
            get;
            set;
        }

        public decimal? Length
        {
            get;
            set;
        }

        #endregion

        #endregion

        #region v32.10.0.13.13
        /// <summary>
        /// Nullable value type; null means no synchronization key is set.
        /// </summary>
        public SynchronizationKey? synchronizationKey { get; set; }
        #endregion
    }
}
