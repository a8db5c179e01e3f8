/*
 * Business object that holds a stock norm for an article at a location and a warehouse: minimum,
 * maximum and order quantities, with codes kept alongside the ids. Most setters store the value
 * first and then call the base SetEntityState with Modified, on every assignment, whether or not
 * the value changed. The active flag and the virtual warehouse id and code only store their value
 * and never mark the object modified. Their fields carry OptionalField, so serialized data that
 * lacks them still deserializes.
 */
using System;
using TorvoVel.Main.Implementation;
using System.Runtime.Serialization;

namespace TorvoVel.Article.Implementation
{
    [Serializable]
    public class ArticleNorm : WelbelioBusinessObject, IArticleNorm
    {
        private int? _articleId;
        public int? ArticleId
        {
            get
            {
                return this._articleId;
            }
            set
            {
                this._articleId = value;
                this.SetEntityState(WelbelioBusinessObject.EntityStateType.Modified, "ArticleId");
            }
        }

        /// <summary>
        /// With OptionalField, the binary formatter can read a stream that has no value for this
        /// field and leaves it null; the field is public, so it can also be set without going
        /// through the property.
        /// </summary>
        [OptionalField]
        public bool? _articleIsActive;
        public bool? ArticleIsActive
        {
            get
            {
                return this._articleIsActive;
            }
            set
            {
                this._articleIsActive = value;
            }
        }

        [OptionalField]
        private int? _virtualWarehouseId;
        public int? VirtualWarehouseId
        {
            get
            {
                return this._virtualWarehouseId;
            }
            set
            {
                this._virtualWarehouseId = value;
            }
        }

        [OptionalField]
        private string _virtualWarehouseCode;
        public string VirtualWarehouseCode
        {
            get
            {
                return this._virtualWarehouseCode;
            }
            set
            {
                this._virtualWarehouseCode = value;
            }
        }

        /// <summary>
        /// The code is stored next to ArticleId, and nothing here keeps the two in agreement; each
        /// one marks the state separately.
        /// </summary>
        private string _articleCode;
        public string ArticleCode
        {
            get
            {
                return this._articleCode;
            }
            set
            {
                this._articleCode = value;
                this.SetEntityState(WelbelioBusinessObject.EntityStateType.Modified, "ArticleCode");
            }
        }

        private int? _id;
        public int? Id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
                this.SetEntityState(WelbelioBusinessObject.EntityStateType.Modified, "Id");
            }
        }

        /// <summary>
        /// LocalizationId and LocalizationFullAddress describe one location in two forms, and
        /// neither is derived from the other.
        /// </summary>
        private int? _localizationId;
        public int? LocalizationId
        {
            get
            {
                return this._localizationId;
            }
            set
            {
                this._localizationId = value;
                this.SetEntityState(WelbelioBusinessObject.EntityStateType.Modified, "Id");
            }
        }

        private string _localizationFullAddress;
        public string LocalizationFullAddress
        {
            get
            {
                return this._localizationFullAddress;
            }
            set
            {
                this._localizationFullAddress = value;
                this.SetEntityState(WelbelioBusinessObject.EntityStateType.Modified, "Id");
            }
        }

        /// <summary>
        /// MaxQuantity, MinQuantity and OrderQuantity are independent decimals; this class does not
        /// check that the minimum is below the maximum or that any of them is non-negative.
        /// </summary>
        private decimal _maxQuantity;
        public decimal MaxQuantity
        {
            get
            {
                return this._maxQuantity;
            }
            set
            {
                this._maxQuantity = value;
                this.SetEntityState(WelbelioBusinessObject.EntityStateType.Modified, "Id");
            }
        }

        private decimal _minQuantity;
        public decimal MinQuantity
        {
            get
            {
                return this._minQuantity;
            }
            set
            {
                this._minQuantity = value;
                this.SetEntityState(WelbelioBusinessObject.EntityStateType.Modified, "Id");
            }
        }

        private decimal _orderQuantity;
        public decimal OrderQuantity
        {
            get
            {
                return this._orderQuantity;
            }
            set
            {
                this._orderQuantity = value;
                this.SetEntityState(WelbelioBusinessObject.EntityStateType.Modified, "Id");
            }
        }

        /// <summary>
        /// WarehouseId and WarehouseCode sit beside the virtual warehouse pair; both pairs can be
        /// set at once, and nothing here picks one over the other.
        /// </summary>
        private int? _warehouseId;
        public int? WarehouseId
        {
            get
            {
                return this._warehouseId;
            }
            set
            {
                this._warehouseId = value;
                this.SetEntityState(WelbelioBusinessObject.EntityStateType.Modified, "Id");
            }
        }

        private string _warehouseCode;
        public string WarehouseCode
        {
            get
            {
                return this._warehouseCode;
            }
            set
            {
                this._warehouseCode = value;
                this.SetEntityState(WelbelioBusinessObject.EntityStateType.Modified, "Id");
            }
        }
    }
}
