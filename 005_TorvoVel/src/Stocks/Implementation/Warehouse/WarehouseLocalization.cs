/*
 * Serializable storage location within a warehouse, holding address parts, region and warehouse
 * references, role flags, capacity limits and its current stock lines. Quantity is derived: it is
 * the sum of the Stock lines when any exist, otherwise a separately stored value. Only FullAddress
 * reports a change through SetEntityState; every other property is plain, so edits to them are not
 * tracked here. The KnownType attributes name the concrete classes that interface-typed members
 * may hold during data contract serialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Runtime.Serialization;
using TorvoVel.Article.Implementation;
using TorvoVel.Main.Implementation;
using TorvoVel.Stocks.Warehouse;

namespace TorvoVel.Stocks.Implementation.Warehouse
{
	[Serializable]
	[KnownType(typeof(WarehouseRegion))]
	[KnownType(typeof(Stock))]
	[KnownType(typeof(Warehouse))]
	public class WarehouseLocalization : WelbelioBusinessObject, IWarehouseLocalization
	{
		#region Constructor

		/// <summary>
		/// Starting with an empty list makes Quantity fall back to the stored value until stock
		/// lines are added.
		/// </summary>
		public WarehouseLocalization()
		{
			Stock = new List<IStock>();
		}

		#endregion

		#region Members

		/// <summary>
		/// Used only when Stock is null or empty; once lines exist, their sum hides this stored
		/// value.
		/// </summary>
		private decimal? _quantity;

		private string _backgroundColor;

		private string _fullAddress;

		/// <summary>
		/// Public backing field of Warehouse; OptionalField lets older serialized data without it
		/// load with a null warehouse.
		/// </summary>
		[OptionalField] public Stocks.Warehouse.IWarehouse _warehouse;

		[OptionalField] private bool _highRackField;

		[OptionalField] public int _localizationMask;

		[OptionalField] public bool _ignoredField;

		[OptionalField] private bool _mobileField;

		[OptionalField] private bool _cartField;

		[OptionalField] private int? _parentLocalizationId;

		[OptionalField] private string _parentLocalizationFullAddress;

		[OptionalField] private bool _priorityReleaseField;

		[OptionalField] private decimal? _maxCarryCapacity;

		[OptionalField] private decimal? _maxVolumeCapacity;

		[OptionalField] private decimal? _maxHeight;

		[OptionalField] private decimal? _currentVolume;

		[OptionalField] private decimal? _currentWeight;

		private int? _priority;

		#endregion

		#region Properties

		public string Address1 { get; set; }

		public string Address2 { get; set; }

		public string Address3 { get; set; }

		public string Address4 { get; set; }

		public string Code { get; set; }

		public string Description { get; set; }

		public int? ForeignId { get; set; }

		public int? Id { get; set; }

		public bool IsActive { get; set; }

		public int? WarehouseRegionId { get; set; }

		public Stocks.Warehouse.IWarehouseRegion Region { get; set; }

		public Stocks.Warehouse.IWarehouse Warehouse
		{
			get { return this._warehouse; }
			set { this._warehouse = value; }
		}

		public int? SuggestionTypeId { get; set; }

		public int? SuggestionOrder { get; set; }

		public List<IStock> Stock { get; set; }

		public decimal? Quantity
		{
			get
			{
				if(Stock != null && Stock.Count > 0)
				{
					// For lines of 2 and 3.5 this returns 5.5 whatever was set; the setter still
					// writes the field, so the set value reappears if Stock is emptied.
					return Stock.Sum(x => x.Quantity);
				}

				return this._quantity;
			}
			set { this._quantity = value; }
		}

		public string FullAddress
		{
			get { return this._fullAddress; }

			set
			{
				this._fullAddress = value;
				// The only setter in this class that marks the object modified.
				SetEntityState(EntityStateType.Modified, "FullAddress");
			}
		}

		public bool DeliveryField { get; set; }

		public bool PackingField { get; set; }

		public bool PickupField { get; set; }

		public bool AssemblingField { get; set; }

		public bool HighRackField
		{
			get { return this._highRackField; }
			set { this._highRackField = value; }
		}

		public string BackgroundColor
		{
			get { return this._backgroundColor; }
			set { this._backgroundColor = value; }
		}

		public Color? SystemBackgroundColor
		{
			get
			{
				// Only text starting with # is parsed as an HTML color, so "#FF0000" gives red,
				// while a named value such as "red" or a blank one gives null.
				return string.IsNullOrWhiteSpace(this._backgroundColor) || !this._backgroundColor.StartsWith("#")
					? (Color?)null
					: ColorTranslator.FromHtml(this._backgroundColor);
			}
		}

		public int LocalizationMask
		{
			get { return this._localizationMask; }
			set { this._localizationMask = value; }
		}

		public bool IgnoredField
		{
			get { return this._ignoredField; }
			set { this._ignoredField = value; }
		}

		public bool MobileField
		{
			get { return this._mobileField; }
			set { this._mobileField = value; }
		}

		public bool CartField
		{
			get { return this._cartField; }
			set { this._cartField = value; }
		}

		public int? ParentLocalizationId
		{
			get { return this._parentLocalizationId; }
			set { this._parentLocalizationId = value; }
		}

		public string ParentLocalizationFullAddress
		{
			get { return this._parentLocalizationFullAddress; }
			set { this._parentLocalizationFullAddress = value; }
		}

		public string LocalizationAddressDisplay
		{
			get
			{
				// Only null falls back to Code, so an empty FullAddress stays empty. With
				// FullAddress A-01 and parent address R-1 the result is "A-01 (R-1)"; a blank
				// parent address adds nothing.
				var thisAddress = FullAddress ?? Code;
				if(!string.IsNullOrWhiteSpace(ParentLocalizationFullAddress))
				{
					return $"{thisAddress} ({ParentLocalizationFullAddress})";
				}

				return thisAddress;
			}
		}

		public bool PriorityReleaseField
		{
			get { return this._priorityReleaseField; }
			set { this._priorityReleaseField = value; }
		}

		public decimal? MaxHeight
		{
			get { return this._maxHeight; }
			set { this._maxHeight = value; }
		}

		public decimal? MaxVolumeCapacity
		{
			get { return this._maxVolumeCapacity; }
			set { this._maxVolumeCapacity = value; }
		}

		public decimal? MaxCarryCapacity
		{
			get { return this._maxCarryCapacity; }
			set { this._maxCarryCapacity = value; }
		}

		public decimal? CurrentVolume
		{
			get { return this._currentVolume; }
			set { this._currentVolume = value; }
		}

		public decimal? CurrentWeight
		{
			get { return this._currentWeight; }
			set { this._currentWeight = value; }
		}

		public int? Priority
		{
			get { return this._priority; }
			set { this._priority = value; }
		}

		#endregion
	}
}
