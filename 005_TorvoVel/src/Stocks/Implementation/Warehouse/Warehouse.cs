/*
 * Serializable warehouse business object in which each property setter stores the value and then
 * reports itself modified under the property name through SetEntityState, even when the same value
 * is assigned again. Fields marked OptionalField may be absent from older serialized data and then
 * keep their defaults. Besides the tracked properties, it builds a display text from Code,
 * SourceName and IsVirtual, and its IsVirtual and ParentWarehouseId values drive
 * WarehouseExtensions.IsPartOf.
 */
using System;
using System.Collections.Generic;
using TorvoVel.Main;
using TorvoVel.Main.Implementation;
using TorvoVel.Stocks.Warehouse;
using System.Runtime.Serialization;

namespace TorvoVel.Stocks.Implementation.Warehouse
{
    [Serializable]
    public class Warehouse : WelbelioBusinessObject, IWarehouse
    {
        #region Members

        /// <summary>
        /// Backing field for Id; assigning Id also marks the object modified, so even the first
        /// assignment of an Id counts as a change.
        /// </summary>
        private int _id;

        public int Id
        {
            get { return this._id; }
            set
            {
                this._id = value;
                // The change is reported after the assignment and without comparing against the
                // old value, so every assignment is recorded.
                SetEntityState(EntityStateType.Modified, "Id");
            }
        }

        private int? _foreignId;

        public int? ForeignId
        {
            get { return this._foreignId; }
            set
            {
                this._foreignId = value;
                SetEntityState(EntityStateType.Modified, "ForeignId");
            }
        }

        private string _code;

        public string Code
        {
            get { return this._code; }
            set
            {
                this._code = value;
                SetEntityState(EntityStateType.Modified, "Code");
            }
        }

        private string _description;

        public string Description
        {
            get { return this._description; }
            set
            {
                this._description = value;
                SetEntityState(EntityStateType.Modified, "Description");
            }
        }

        private bool _isActive;

        public bool IsActive
        {
            get { return this._isActive; }
            set
            {
                this._isActive = value;
                SetEntityState(EntityStateType.Modified, "IsActive");
            }
        }

        private bool? _isDefault;

        public bool? IsDefault
        {
            get { return this._isDefault; }
            set
            {
                this._isDefault = value;
                SetEntityState(EntityStateType.Modified, "IsDefault");
            }
        }

        /// <summary>
        /// OptionalField lets deserialization succeed when this field is missing from the stream,
        /// leaving it null.
        /// </summary>
        [OptionalField] public bool? _isWMS;

        public bool? IsWMS
        {
            get { return this._isWMS; }
            set
            {
                this._isWMS = value;
                SetEntityState(EntityStateType.Modified, "IsWMS");
            }
        }

        /// <summary>
        /// Read by IsPartOf: a virtual warehouse whose parent id equals another warehouse's Id
        /// counts as part of that warehouse.
        /// </summary>
        [OptionalField] private int? _parenWarehouseId;

        public int? ParentWarehouseId
        {
            get { return this._parenWarehouseId; }
            set
            {
                this._parenWarehouseId = value;
                // The change is reported under the property name, not the field name, so anything
                // keyed by property name sees it.
                SetEntityState(EntityStateType.Modified, "ParentWarehouseId");
            }
        }

        [OptionalField] private ICollection<int> _warehouseRegionIds;

        public ICollection<int> WarehouseRegionIds
        {
            get { return this._warehouseRegionIds; }
            set
            {
                this._warehouseRegionIds = value;
                SetEntityState(EntityStateType.Modified, "WarehouseRegionIds");
            }
        }

        /// <summary>
        /// When absent from older data this loads as false, so such warehouses count as non-virtual
        /// in both IsPartOf and WarehouseDisplay.
        /// </summary>
        [OptionalField] private bool _isVirtual;

        public bool IsVirtual
        {
            get { return this._isVirtual; }
            set
            {
                this._isVirtual = value;
                SetEntityState(EntityStateType.Modified, "IsVirtual");
            }
        }

        [OptionalField] private bool _isLockedByStocktaking;

        public bool IsLockedByStocktaking
        {
            get { return this._isLockedByStocktaking; }
            set
            {
                this._isLockedByStocktaking = value;
                SetEntityState(EntityStateType.Modified, "IsLockedByStocktaking");
            }
        }

        [OptionalField] private int? _sourceId;

        public int? SourceId
        {
            get { return this._sourceId; }
            set
            {
                this._sourceId = value;
                SetEntityState(EntityStateType.Modified, "SourceId");
            }
        }

        [OptionalField] private string _sourceName;

        public string SourceName
        {
            get { return this._sourceName;  }
            set {
                this._sourceName = value;
                SetEntityState(EntityStateType.Modified, "SourceName");
            }
        }

        [OptionalField] private DateTime? _stockMigrationDate;

        public DateTime? StockMigrationDate
        {
            get { return this._stockMigrationDate; }
            set
            {
                this._stockMigrationDate = value;
                SetEntityState(EntityStateType.Modified, "StockMigrationDate");
            }
        }
        #endregion

        /// <summary>
        /// Computed on each read and never tracked, since it has no setter.
        /// </summary>
        public string CodeDisplay => WarehouseDisplay();

        /// <summary>
        /// With a blank SourceName only Code is returned and IsVirtual is ignored. With Code A1 and
        /// SourceName S, a virtual warehouse gives "A1 (S) Virtual" and a non-virtual one gives "A1
        /// (S) " with a trailing space.
        /// </summary>
        public string WarehouseDisplay()
        {
            var virtualMessage = IsVirtual ? "Virtual" : "";
            return string.IsNullOrWhiteSpace(SourceName) ? Code : $"{Code} ({SourceName}) {virtualMessage}";
        }
    }
}
