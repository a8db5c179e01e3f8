/*
 * Serializable stock row: quantity of an article in a unit at a warehouse, optionally at a virtual
 * warehouse, localization, lot or region. Several properties use explicit backing fields marked
 * [OptionalField]. Binary-serialized data lacking those fields still deserializes, and the fields
 * keep their defaults of null or false. WarehouseDisplay chooses which warehouse code to show.
 */
using TorvoVel.Article;
using System;
using System.Runtime.Serialization;

namespace TorvoVel.Article.Implementation
{
    /// <summary>
    /// OptionalField can only mark fields, so each property that must tolerate absent data has a
    /// hand-written backing field.
    /// </summary>
    [Serializable]
    public class Stock : Stocks.IStock
    {
        public Enums.AvailabilityTypes? AvailabilityType { get; set; }

        public string Code { get; set; }

        public decimal Quantity { get; set; }

        public string UnitCode { get; set; }

        public string WarehouseCode { get; set; }

        public int Id { get; set; }

        public long? ArticleId { get; set; }

        public string VariantArticleCode { get; set; }

        public int WarehouseId { get; set; }

        /// <summary>
        /// When absent from the stored data, the virtual warehouse id stays null, which also makes
        /// the row count as non-virtual.
        /// </summary>
        [OptionalField]
        private int? _virtualWarehouseId;
        public int? VirtualWarehouseId { get { return _virtualWarehouseId; } set { _virtualWarehouseId = value; } }

        [OptionalField]
        private string _virtualWarehouseCode;
        public string VirtualWarehouseCode { get { return _virtualWarehouseCode; } set { _virtualWarehouseCode = value; } }

        #region localization

        public int? WarehouseLocalizationId { get; set; }


        public string WarehouseLocalization { get; set; }

        [OptionalField]
        public string _warehouseLocalizationBackgroundColor;
        public string WarehouseLocalizationBackgroundColor
        {
            get { return _warehouseLocalizationBackgroundColor; }
            set { _warehouseLocalizationBackgroundColor = value; }
        }

        /// <summary>
        /// Absent localization flags deserialize as false.
        /// </summary>
        [OptionalField]
        private bool _isPackingLocalization;
        public bool IsPackingLocalization
        {
            get { return _isPackingLocalization; }
            set { _isPackingLocalization = value; }
        }

        [OptionalField]
        private bool _isDeliveryLocalization;
        public bool IsDeliveryLocalization
        {
            get { return _isDeliveryLocalization; }
            set { _isDeliveryLocalization = value; }
        }

        [OptionalField]
        private bool _isAssemblingField;
        public bool IsAssemblingField
        {
            get { return _isAssemblingField; }
            set { _isAssemblingField = value; }
        }

        [OptionalField]
        private bool _isHighRackField;
        public bool IsHighRackField
        {
            get { return _isHighRackField; }
            set { _isHighRackField = value; }
        }

        #endregion

        /// <summary>
        /// CreateDate and LastUpdate are non-nullable, so an unset value reads as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime CreateDate { get; set; }

        public DateTime LastUpdate { get; set; }

        public DateTime? LastSynchronization { get; set; }

        public int? DocumentStorageId { get; set; }

       
        #region service

        /// <summary>
        /// Virtual is decided only by the id being present, not by the code.
        /// </summary>
        private bool IsWarehouseVirtual => VirtualWarehouseId.HasValue;

        /// <summary>
        /// For example, VirtualWarehouseId 7 with code "V1" gives "V1", and id 7 with a null code
        /// gives "". With no virtual id it gives WarehouseCode, which may be null.
        /// </summary>
        public string WarehouseDisplay => IsWarehouseVirtual ? (VirtualWarehouseCode ?? "") : (WarehouseCode);

        #endregion


        [OptionalField]
        private int? _articleLotId;
        public int? ArticleLotId { get { return _articleLotId; } set { _articleLotId = value; } }

        [OptionalField]
        private int? _warehouseRegionId;
        public int? WarehouseRegionId { get { return _warehouseRegionId; } set { _warehouseRegionId = value; } }


        /// <summary>
        /// Optional article measures stored per stock row. Like the other optional fields, they
        /// stay null when absent from the stored data.
        /// </summary>
        [OptionalField]
        private decimal? _articleWeight;
        public decimal? ArticleWeight { get { return _articleWeight; } set { _articleWeight = value; } }

        [OptionalField]
        private decimal? _articleHeight;
        public decimal? ArticleHeight { get { return _articleHeight; } set { _articleHeight = value; } }

        [OptionalField]
        private decimal? _articleVolume;
        public decimal? ArticleVolume { get { return _articleVolume; } set { _articleVolume = value; } }
    }
}
