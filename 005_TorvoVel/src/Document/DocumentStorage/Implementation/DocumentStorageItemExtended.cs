/*
 * Holds one extended row of document-storage data, with header, warehouse, lock, verification,
 * shipment and realization fields. Most values are plain properties or thin wrappers over private
 * fields. Fields marked OptionalField let a serialized stream that lacks them still deserialize,
 * leaving them at their defaults. A few members add logic: enum and int views of the same state,
 * lock and grouping flags, truncation of StackTrace, and marking the entity modified when
 * DocumentProcessType changes.
 */
using TorvoVel.Enums;
using TorvoVel.Enums.Extensions;
using TorvoVel.Main.Implementation;
using TorvoVel.Stocks.Warehouse;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TorvoVel.Document.DocumentStorage.Implementation
{
	/// <summary>
	/// KnownType registers the concrete Warehouse class so the IWarehouse-typed Warehouse property
	/// can be serialized and deserialized by contract-based serializers.
	/// </summary>
	[Serializable]
	[KnownType(typeof(TorvoVel.Stocks.Implementation.Warehouse.Warehouse))]
	public class DocumentStorageItemExtended : DocumentStorageItem, IDocumentStorageItemExtended
	{
		/// <summary>
		/// Each OptionalField marker means a serialized stream that lacks this field still
		/// deserializes, with the field left null or at its type default.
		/// </summary>
		[OptionalField]
		private string _deliveryAddress;
		[OptionalField]
		private DocumentProcessTypes? _documentProcessType;
		/// <summary>
		/// Unlike most fields here this one has no OptionalField marker, so a stream being
		/// deserialized is expected to contain it.
		/// </summary>
		private DocumentStorageRealizationStates _documentStorageRealizationState;
		[OptionalField]
		private WmsForeignDocumentTypes? _foreignType;
		[OptionalField]
		private int? _foreignTypeId;
		[OptionalField]
		private bool? _fullRealization;
		/// <summary>
		/// Also not marked OptionalField, so IsSelected is expected in every serialized stream.
		/// </summary>
		private bool _isSelected;
		[OptionalField]
		private int? _mmDestinationWarehouseId;
		[OptionalField]
		private int? _mmSourceWarehouseId;
		[OptionalField]
		private int? _mobileDestinationLocationId;
		[OptionalField]
		private int? _mobileDestinationLocationScanId;
		[OptionalField]
		private int? _mobileLocalizationId;
		[OptionalField]
		private DateTime? _orderDate;
		[OptionalField]
		private string _orderErpNumber;
		[OptionalField]
		private string _paymentName;
		[OptionalField]
		private DateTime? _paymentTerm;
		[OptionalField]
		private IDocumentStorageShipment _shipment;
		[OptionalField]
		private string _stackTrace;
		[OptionalField]
		private int? _stocktakingStateId;
		[OptionalField]
		private DateTime? _verificationDateBegin;
		[OptionalField]
		private DateTime? _verificationDateCompleted;
		[OptionalField]
		private DateTime? _verificationDateCreate;
		[OptionalField]
		private decimal? _verificationIncorrectItemQuantity;
		[OptionalField]
		private DocumentStorageVerificationsStates _verificationState;
		/// <summary>
		/// Not marked nullable, so a stream that lacks this field deserializes it as 0.
		/// </summary>
		[OptionalField]
		private decimal percentageOfRealization;
		[OptionalField]
		private bool _isHold;

		public string Waybill { get; set; }

		public int DocumentItemsCount { get; set; }
		public string ArticleEan { get; set; }
		public List<string> ArticleVariationFieldNameList { get; set; }
		public Dictionary<string, string> ArticleVariationList { get; set; }
		public int? AssignedUserId { get; set; }
		public string AssignedUserLogin { get; set; }
		public string CustomerCode { get; set; }
		public int? CustomerId { get; set; }
		public string Description { get; set; }
		public string DestinationWarehouseCode { get; set; }
		public int? DestinationWarehouseId { get; set; }
		public DateTime? DocumentDate { get; set; }
		public string DocumentNumber { get; set; }

		/// <summary>
		/// The new modifier hides the base member: code holding a DocumentStorageItem reference
		/// reaches the base property, not this field, so both can hold different values.
		/// </summary>
		public new DocumentStorageRealizationStates DocumentStorageRealizationState
		{
			get { return this._documentStorageRealizationState; }

			set { this._documentStorageRealizationState = value; }
		}

		/// <summary>
		/// Both views share one field. The getter never returns null because it casts the enum. The
		/// setter needs a non-null value, because converting a null int? to the enum throws
		/// InvalidOperationException.
		/// </summary>
		public new int? DocumentStorageRealizationStateId { get { return (int)this.DocumentStorageRealizationState; } set { this.DocumentStorageRealizationState = (DocumentStorageRealizationStates)value; } }
		public DocumentStorageTypes DocumentStorageType { get; set; }
		public int? DocumentStorageTypeId { get; set; }
		public string EAN { get; set; }
		public string ForeignNumber { get; set; }
		public int? OrderForeignId { get; set; }
		public string OrderForeignNumber { get; set; }
		public DocumentStorageRealizationTypes RealizationType { get; set; }
		/// <summary>
		/// Computed on each read from the current state through the GetStringValue extension, so it
		/// follows any change to DocumentStorageRealizationState.
		/// </summary>
		public string DocumentStorageRealizationStateDisplay { get { return DocumentStorageRealizationState.GetStringValue(); } }
		public int? RealizationTypeId { get; set; }
		public int? RealizingUserId { get; set; }
		public string RealizingUserLogin { get; set; }
		public string ShipmentDisplay { get; set; }
		public string ShipmentName { get; set; }
		public string ShipmentWaybill { get; set; }
		public string ShipmentReturnWaybill { get; set; }
		public string SourceWarehouseCode { get; set; }
		public int? SourceWarehouseId { get; set; }
		public DateTime? StorageDate { get; set; }
		public DateTime? StorageDateBegin { get; set; }
		public bool UserFunctionRequired { get; set; }
		/// <summary>
		/// Explicit interface implementations, so these values can be read and written only through
		/// an IArticleIdentification or IDocumentStorageHeader reference, not on the class itself.
		/// </summary>
		long? Article.IArticleIdentification.ArticleId { get; set; }
		int? IDocumentStorageHeader.ForeignId { get; set; }
		public int? SourceDocumentStorageId { get; set; }
		public int? SourceDocumentStorageTypeId { get; set; }

		public int? UserFunctionMask { get; set; }

		public bool IsSelected { get { return this._isSelected; } set { this._isSelected = value; } }
		public int? LockUserId { get; set; }
		public string LockUserLogin { get; set; }
		public DateTime? LockDate { get; set; }
		/// <summary>
		/// Lock status is derived only from LockUserId. LockUserLogin and LockDate do not affect
		/// it.
		/// </summary>
		public bool IsLocked => this.LockUserId != null;
		public bool IsChecked { get; set; }
		public int? ForeignBatchId { get; set; }
		public string FGUID { get; set; }
		/// <summary>
		/// True only for the three listed storage types (GMP, GPM and GWM). Every other type,
		/// including the enum default, gives false.
		/// </summary>
		public bool IsGroupedDocument => this.DocumentStorageType == DocumentStorageTypes.GMP || DocumentStorageType == DocumentStorageTypes.GPM || DocumentStorageType == DocumentStorageTypes.GWM;

		public int? SourceVirtualWarehouseId { get; set; }

		public string SourceVirtualWarehouseCode { get; set; }

		public int? DestinationVirtualWarehouseId { get; set; }

		public string DestinationVirtualWarehouseCode { get; set; }
		public int? DocumentCenterId { get; set; }
		public DocumentStorageVerificationsStates VerificationState { get { return this._verificationState; } set { this._verificationState = value; } }
		/// <summary>
		/// Int view of VerificationState over the same field. Any int is accepted and cast, even
		/// one that matches no defined enum member.
		/// </summary>
		public int VerificationStateId { get { return (int)this.VerificationState; } set { this.VerificationState = (DocumentStorageVerificationsStates)value; } }

		public DateTime? VerificationDateCreate { get { return this._verificationDateCreate; } set { this._verificationDateCreate = value; } }

		public DateTime? VerificationDateBegin { get { return this._verificationDateBegin; } set { this._verificationDateBegin = value; } }

		public DateTime? VerificationDateCompleted { get { return this._verificationDateCompleted; } set { this._verificationDateCompleted = value; } }

		public decimal? VerificationIncorrectItemQuantity { get { return this._verificationIncorrectItemQuantity; } set { this._verificationIncorrectItemQuantity = value; } }

		public bool? FullRealization { get => this._fullRealization; set => this._fullRealization = value; }
		public decimal PercentageOfRealization { get => this.percentageOfRealization; set => this.percentageOfRealization = value; }
		/// <summary>
		/// Caps the stored text at 8000 characters. For example, a 9000-character value keeps its
		/// first 8000 characters. Null, empty or whitespace values, and values up to 8000
		/// characters, are stored unchanged.
		/// </summary>
		public string StackTrace
		{
			get
			{
				return this._stackTrace;
			}
			set
			{
				this._stackTrace = value;
				if (!string.IsNullOrWhiteSpace(value))
				{
					if (value.Length > 8000)
					{
						this._stackTrace = value.Substring(0, 8000);
					}
				}
			}
		}
		public int? SourceId { get; set; }

		public IWarehouse Warehouse { get; set; }

		public WmsForeignDocumentTypes? ForeignType { get { return this._foreignType; } set { this._foreignType = value; } }
		public int? ForeignTypeId { get { return this._foreignTypeId; } set { this._foreignTypeId = value; } }
		public IDocumentStorageShipment Shipment { get { return this._shipment; } set { this._shipment = value; } }
		public int? StocktakingStateId { get { return this._stocktakingStateId; } set { this._stocktakingStateId = value; } }
		public string DocumentHtmlDisplay { get; }
		public string OrderErpNumber { get { return this._orderErpNumber; } set { this._orderErpNumber = value; } }
		public string PaymentName { get { return this._paymentName; } set { this._paymentName = value; } }
		public DateTime? PaymentTerm { get { return this._paymentTerm; } set { this._paymentTerm = value; } }
		public int? MobileLocalizationId { get { return this._mobileLocalizationId; } set { this._mobileLocalizationId = value; } }
		public int? MobileDestinationLocationId { get { return this._mobileDestinationLocationId; } set { this._mobileDestinationLocationId = value; } }
		public int? MobileDestinationLocationScanId { get { return this._mobileDestinationLocationScanId; } set { this._mobileDestinationLocationScanId = value; } }

		/// <summary>
		/// The setter goes through DocumentProcessType rather than the field, so setting the id
		/// also marks the entity modified. Null maps to null in both directions.
		/// </summary>
		public int? DocumentProcessTypeId
		{
			get { return (int?)this._documentProcessType; }
			set { this.DocumentProcessType = (DocumentProcessTypes?)value; }
		}

		public DocumentProcessTypes? DocumentProcessType
		{
			get { return this._documentProcessType; }
			// SetEntityState is called on every assignment, even when the value does not change,
			// and it is given the property name "DocumentProcessType".
			set { this._documentProcessType = value; this.SetEntityState(WelbelioBusinessObject.EntityStateType.Modified, "DocumentProcessType"); }
		}

		public string DeliveryAddress { get => this._deliveryAddress; set => this._deliveryAddress = value; }
		public DateTime? OrderDate { get => this._orderDate; set => this._orderDate = value; }
		public int? MMSourceWarehouseId { get => this._mmSourceWarehouseId; set => this._mmSourceWarehouseId = value; }
		public int? MMDestinationWarehouseId { get => this._mmDestinationWarehouseId; set => this._mmDestinationWarehouseId = value; }
		public bool IsHold { get => this._isHold; set => this._isHold = value; }
	}
}
