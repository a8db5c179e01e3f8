/*
 * Describes one stock line for an article: quantity and unit in a warehouse, optionally a virtual
 * warehouse, a location with its flags, a lot, a region and timestamps. WarehouseDisplay picks the
 * code to show based only on whether a virtual warehouse id is present. Fields marked
 * OptionalField take their defaults when a stream lacks them. That means null for the nullable ids
 * and strings, and false for the location flags.
 */
using TorvoVel.Enums;
using TorvoVel.Stocks;
using System;
using System.Runtime.Serialization;

namespace TorvoVel.Article.Implementation
{
    [Serializable()]
    public class StockHistory : IStock
    {
        #region IStock Members

        public AvailabilityTypes? AvailabilityType
        {
            get;
            set;
        }

        public string Code
        {
            get;
            set;
        }

        /// <summary>
        /// Non-nullable decimal, so a quantity that was never set reads as 0.
        /// </summary>
        public decimal Quantity
        {
            get; set;
        }

        public string UnitCode
        {
            get;
            set;
        }

        public string WarehouseCode
        {
            get;
            set;
        }

        //v24.7.0 Zmiany artykuły wariantowe
        public int Id
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, matching the nullable Id on Article.
        /// </summary>
        public long? ArticleId
        {
            get;
            set;
        }

        public string VariantArticleCode
        {
            get;
            set;
        }

        /// <summary>
        /// Non-nullable, so it reads 0 when unset. The nullable VirtualWarehouseId below is what
        /// decides whether the line counts as virtual.
        /// </summary>
        public int WarehouseId
        {
            get;
            set;
        }

        [OptionalField()]
        private int? _virtualWarehouseId;
        public int? VirtualWarehouseId
        {
            get
            {
                return _virtualWarehouseId;
            }
            set
            {
                _virtualWarehouseId = value;
            }
        }

        [OptionalField()]
        private string _virtualWarehouseCode;
        public string VirtualWarehouseCode
        {
            get { return _virtualWarehouseCode; }
            set { _virtualWarehouseCode = value; }
        }

        /// <summary>
        /// True exactly when VirtualWarehouseId has a value. VirtualWarehouseCode is not consulted,
        /// so a virtual id with a null code still counts as virtual.
        /// </summary>
        private bool IsWarehouseVirtual
        {
            get
            {
                return VirtualWarehouseId.HasValue;
            }
        }

        public string WarehouseDisplay
        {
            get
            {
                // A virtual line shows VirtualWarehouseCode, or an empty string when that code is
                // null. Other lines show WarehouseCode as is, which can be null. Example:
                // VirtualWarehouseId 5 with no code gives "", while no virtual id with
                // WarehouseCode "W1" gives "W1".
                return IsWarehouseVirtual ? VirtualWarehouseCode ?? "" : WarehouseCode;
            }
        }

        /// <summary>
        /// The location id and the location name are kept side by side, and nothing in this class
        /// keeps them consistent.
        /// </summary>
        public int? WarehouseLocalizationId
        {
            get;
            set;
        }

        public string WarehouseLocalization
        {
            get;
            set;
        }

        [OptionalField()]
        public string _warehouseLocalizationBackgroundColor;
        public string WarehouseLocalizationBackgroundColor
        {
            get
            {
                return _warehouseLocalizationBackgroundColor;
            }
            set
            {
                _warehouseLocalizationBackgroundColor = value;
            }
        }

        /// <summary>
        /// This flag and the delivery, assembling and high-rack flags below are plain bools that
        /// read false when unset or absent from the stream.
        /// </summary>
        [OptionalField()]
        private bool _isPackingLocalization;
        public bool IsPackingLocalization
        {
            get
            {
                return _isPackingLocalization;
            }
            set
            {
                _isPackingLocalization = value;
            }
        }

        [OptionalField()]
        private bool _isDeliveryLocalization;
        public bool IsDeliveryLocalization
        {
            get
            {
                return _isDeliveryLocalization;
            }
            set
            {
                _isDeliveryLocalization = value;
            }
        }

        [OptionalField()]
        private bool _isAssemblingField;
        public bool IsAssemblingField
        {
            get
            {
                return _isAssemblingField;
            }
            set
            {
                _isAssemblingField = value;
            }
        }

        [OptionalField()]
        private bool _isHighRackField;
        public bool IsHighRackField
        {
            get
            {
                return _isHighRackField;
            }
            set
            {
                _isHighRackField = value;
            }
        }


        /// <summary>
        /// CreateDate and LastUpdate are non-nullable, so an unset value is DateTime.MinValue.
        /// LastSynchronization is nullable, so an unset value there is null.
        /// </summary>
        public DateTime CreateDate
        {
            get;
            set;
        }

        public DateTime LastUpdate
        {
            get;
            set;
        }

        public DateTime? LastSynchronization
        {
            get;
            set;
        }


        #endregion

        #region v31.3.2.979.5
        public int? DocumentStorageId
        {
            get;
            set;
        }

        #endregion

        #region v32.10.0.6.1 Partia i numer seryjny

        /// <summary>
        /// Nullable lot id; null means no lot id is set on this line.
        /// </summary>
        [OptionalField()]
        private int? _articleLotId;
        public int? ArticleLotId
        {
            get
            {
                return _articleLotId;
            }
            set
            {
                _articleLotId = value;
            }
        }

        #endregion

        #region v32.10.0.10.1 Partia i numer seryjny

        /// <summary>
        /// OptionalField, so a stream without it leaves the region id null.
        /// </summary>
        [OptionalField]
        int? _warehouseRegionId;
        public int? WarehouseRegionId
        {
            get
            {
                return _warehouseRegionId;
            }
            set
            {
                _warehouseRegionId = value;
            }
        }

        #endregion
    }
}
