/*
 * Holds the header of a storage document as a serializable entity and builds its display strings
 * for lists and views. Most properties are plain backing-field accessors. A few setters also call
 * SetEntityState with the property name, so changing those values marks the entity as modified.
 * The display properties read static settings shared by every instance: the customer code map, the
 * current warehouse and source ids, and the HTML template. Setting any of these changes the output
 * for all headers. DocumentHtmlDisplay fills the template from the other display properties, so
 * their rules apply to every placeholder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using TorvoVel.Main.Extensions;
using TorvoVel.Enums;
using TorvoVel.Enums.Extensions;
using TorvoVel.Stocks.Warehouse;

namespace TorvoVel.Document.DocumentStorage.Implementation
{
    /// <summary>
    /// The KnownType attributes let a data contract serializer handle the interface-typed
    /// _warehouse and _shipment fields when their runtime objects are these concrete classes.
    /// </summary>
    [Serializable]
    [KnownType(typeof(Stocks.Implementation.Warehouse.Warehouse))]
    [KnownType(typeof(DocumentStorageShipment))]
    public class DocumentStorageHeader : TorvoVel.Document.Implementation.Document, IDocumentStorageHeader
    {
        #region Constants
        /// <summary>
        /// Default template for DocumentHtmlDisplay. The text in braces is replaced by values, and
        /// the size, bold and br tags pass through unchanged.
        /// </summary>
        private static readonly string DocumentHtmlDisplayStringFormatDefault = "<b><size=+1.75>{DocumentNumber}</size></b><br>{WarehouseCode}<br>{Description}<br>{CustomerCode}";
        #endregion

        #region Static fields and constants
        /// <summary>
        /// Maps a document storage type id to a display mode: 1 shows the customer code, 2 shows
        /// the customer name, and anything else shows nothing. Key 0 is the fallback for types with
        /// no usable entry. A null or empty map turns the feature off.
        /// </summary>
        public static Dictionary<int, int> CustomerCodeConfiguration;
        
        /// <summary>
        /// Compared with each header's Warehouse.Id and SourceId in WarehouseCodeDisplay, so a
        /// header shows its location only when it differs from these shared values.
        /// </summary>
        public static int? CurrentWarehouseId;
        public static int? CurrentSourceId;

        /// <summary>
        /// Null until SetDocumentHtmlDisplayStringFormat is called.
        /// GetDocumentHtmlDisplayStringFormat then falls back to the default.
        /// </summary>
        private static string _documentHtmlDisplayStringFormat = null;
        #endregion

        #region Instance fields
        private string _customerCode;
        /// <summary>
        /// OptionalField lets a serialized stream that lacks this field still deserialize, leaving
        /// the field at its default value. The same holds for every field marked this way.
        /// </summary>
        [OptionalField] private string _customerName;
        [OptionalField] private string _deliveryAddress;
        [OptionalField] private string _destinationVirtualWarehouseCode;
        [OptionalField] private int? _destinationVirtualWarehouseId;
        private string _destinationWarehouseCode;
        [OptionalField] private int? _documentCenterId;
        [OptionalField] private DocumentProcessTypes? _documentProcessType;
        private DocumentStorageRealizationStates _documentStorageRealizationState;
        [OptionalField] private WmsForeignDocumentTypes? _foreignType;
        [OptionalField] private int? _foreignTypeId;
        [OptionalField] private bool? _fullRealization;
        [OptionalField] private DateTime? _lastUpdateDate;
        [OptionalField] private int? _mmDestinationWarehouseId;
        [OptionalField] private int? _mmSourceWarehouseId;
        [OptionalField] private int? _mobileDestinationLocationId;
        [OptionalField] private int? _mobileDestinationLocationScanId;
        [OptionalField] private int? _mobileLocalizationId;

        [OptionalField] private DateTime? _orderDate;
        [OptionalField] private string _orderErpNumber;
        [OptionalField] private string _paymentName;
        [OptionalField] private DateTime? _paymentTerm;
        private DocumentStorageRealizationTypes _realizationType;
        [OptionalField] private IDocumentStorageShipment _shipment;
        [OptionalField] private int? _sourceId;
        [OptionalField] private string _sourceName;
        [OptionalField] private string _sourceVirtualWarehouseCode;
        [OptionalField] private int? _sourceVirtualWarehouseId;
        private string _sourceWarehouseCode;
        [OptionalField] private string _stackTrace;
        [OptionalField] public int? _stocktakingStateId;
        [OptionalField] private DateTime? _verificationDateBegin;
        [OptionalField] private DateTime? _verificationDateCompleted;
        [OptionalField] private DateTime? _verificationDateCreate;
        [OptionalField] private decimal? _verificationIncorrectItemQuantity;
        [OptionalField] private DocumentStorageVerificationsStates _verificationState;
        [OptionalField] private IWarehouse _warehouse;
        [OptionalField] private bool _isHold;
        #endregion

        #region Properties
        /// <summary>
        /// Used when no real DocumentNumber exists yet. It builds a temporary label from the type
        /// name and appends the Id only when the Id is positive. For example, type WM with
        /// ForeignType RW and Id 42 gives "RW-42", and with no Id it gives just "RW".
        /// </summary>
        public string DocuemntNumberDisplay
        {
            get
            {
                // When DocumentNumber is null and the type is 0, the check fails and the null
                // DocumentNumber is returned.
                if (DocumentNumber == null && DocumentStorageType != 0)
                {
                    var displayNumber  = DocumentStorageType.ToString();
                    // Only these three type and foreign-type pairs swap the label to the foreign
                    // type's name. Every other combination keeps the storage type's name.
                    if ((DocumentStorageType == DocumentStorageTypes.PM && ForeignType == WmsForeignDocumentTypes.PW) ||
                        (DocumentStorageType == DocumentStorageTypes.WM && ForeignType == WmsForeignDocumentTypes.RW) ||
                        (DocumentStorageType == DocumentStorageTypes.INA && ForeignType == WmsForeignDocumentTypes.INC))
                    {
                        displayNumber = ForeignType.ToString();
                    }

                    return Id > 0 ? $"{displayNumber}-{Id}" : displayNumber;
                }

                return DocumentNumber;
            }
        }

        public string CustomerCodeDisplay
        {
            get
            {
                // With no configuration, the customer column stays empty whatever mode the type
                // would have had.
                if (CustomerCodeConfiguration == null || !CustomerCodeConfiguration.Any())
                {
                    return string.Empty;
                }

                // TryGetValue leaves the mode at 0 when the key is missing. A missing key and an
                // explicit 0 are therefore treated the same way and both fall back to key 0. For
                // example, with a map of {0: 2} and a type id of 5, the result is mode 2, which
                // returns CustomerName.
                CustomerCodeConfiguration.TryGetValue(DocumentStorageTypeId ?? 0, out var customerCodeDisplayMode);
                if (customerCodeDisplayMode == 0)
                {
                    CustomerCodeConfiguration.TryGetValue(0, out customerCodeDisplayMode);
                }

                switch (customerCodeDisplayMode)
                {
                    case 1 :
                        return CustomerCode;
                    case 2 :
                        return CustomerName;
                    default :
                        return string.Empty;
                }

            }
        }

        /// <summary>
        /// If the header's warehouse differs from the current one, this shows the warehouse code,
        /// adding the source name in parentheses when there is one. Otherwise it shows
        /// "(SourceName)" if only the source differs, and an empty string when both match. A null
        /// Warehouse against a non-null current id gives null.
        /// </summary>
        public string WarehouseCodeDisplay
        {
            get
            {
                if (Warehouse?.Id != CurrentWarehouseId)
                {
                    return string.IsNullOrWhiteSpace(Warehouse?.SourceName) ? Warehouse?.Code : $"{Warehouse?.Code} ({Warehouse?.SourceName})";
                }
                
                if(SourceId != CurrentSourceId)
                {
                    return $"({SourceName})";
                }

                return string.Empty;
            }
        }

        public string CustomerName { get => _customerName; set => _customerName = value; }

        public string PercentageOfRealizationDisplay
        {
            get
            {
                // Zero or negative values show nothing. Positive values use up to two decimals in
                // the current culture, so 12.5 shows as "12.5 %" and 33.333 shows as "33.33 %".
                if (PercentageOfRealization <= 0)
                {
                    return "";
                }

                return $"{PercentageOfRealization.ToString("0.##")} %";
            }
        }

        public string SourceName {get => _sourceName; set => _sourceName = value;}
        #endregion

        #region Implementation of IDocumentStorageHeader
        public virtual int DocumentItemsCount { get; set; }
        public int? AssignedUserId { get; set; }
        public string AssignedUserLogin { get; set; }
        public int? CustomerId { get; set; }
        public string Description { get; set; }
        public int? DestinationWarehouseId { get; set; }
        public DateTime? DocumentDate { get; set; }

        /// <summary>
        /// First wraps the number label in a colour tag chosen by the verification state, then
        /// replaces each known placeholder in the active template. Placeholders that are not listed
        /// stay in the text as they are. A null value removes its placeholder, because
        /// String.Replace deletes matches when the new value is null.
        /// </summary>
        public string DocumentHtmlDisplay
        {
            get
            {
                var documentNumberDisplay = DocuemntNumberDisplay;
                switch (VerificationState)
                {
                    case DocumentStorageVerificationsStates.ForVerification :
                    case DocumentStorageVerificationsStates.VerificationInProgress :
                        // Both verification stages use the same colour. Incorrect and OK each get
                        // their own colour, and other states leave the label plain.
                        documentNumberDisplay = "<color=#FFFFA500>" + DocuemntNumberDisplay + "</color>";
                        break;
                    case DocumentStorageVerificationsStates.VerificationIncorret :
                        documentNumberDisplay = "<color=#FFFF0000>" + DocuemntNumberDisplay + "</color>";
                        break;
                    case DocumentStorageVerificationsStates.VerificationOK :
                        documentNumberDisplay = "<color=#FF90EE90>" + DocuemntNumberDisplay + "</color>";
                        break;
                    default :
                        documentNumberDisplay = DocuemntNumberDisplay;
                        break;
                }

                // Each placeholder includes its closing brace, so "{Description}" does not match
                // inside "{DescriptionSingleLine}" or "{Description500}", and the order of
                // replacements does not matter. Dates use ToShortDateString, so their format
                // follows the current culture.
                return GetDocumentHtmlDisplayStringFormat()
                    .Replace("{Id}", Id?.ToString(System.Globalization.CultureInfo.InvariantCulture))
                    .Replace("{EAN}", EAN)
                    .Replace("{DocumentStorageType}", DocumentStorageType.ToString())
                    .Replace("{DocumentStorageRealizationState}", DocumentStorageRealizationState.GetStringValue())
                    .Replace("{ShipmentWaybill}", ShipmentWaybill)
                    .Replace("{ShipmentDisplay}", ShipmentDisplay)
                    .Replace("{OrderForeignNumber}", OrderForeignNumber)
                    .Replace("{OrderErpNumber}", OrderErpNumber)
                    .Replace("{LockUserLogin}", LockUserLogin)
                    .Replace("{RealizingUserLogin}", RealizingUserLogin)
                    .Replace("{FGUID}", FGUID)
                    .Replace("{StorageDateBegin}", StorageDateBegin?.ToShortDateString())
                    .Replace("{ForeignType}", ForeignType.ToString())
                    .Replace("{UserDisplay}", UserDisplay)
                    .Replace("{ForeignNumber}", ForeignNumber)
                    .Replace("{DocumentNumber}", documentNumberDisplay)
                    .Replace("{WarehouseCode}", WarehouseCodeDisplay)
                    .Replace("{Description}", Description)
                    .Replace("{DescriptionSingleLine}", Description?.ToSingleLine())
                    .Replace("{Description500}", Description?.Truncate(500, "…"))
                    .Replace("{CustomerCode}", CustomerCodeDisplay)
                    .Replace("{PercentageOfRealization}", PercentageOfRealizationDisplay)
                    .Replace("{StorageDate}", StorageDate?.ToShortDateString())
                    .Replace("{DocumentItemsCount}", DocumentItemsCount.ToString(System.Globalization.CultureInfo.InvariantCulture))
                    .Replace("{DocumentDate}", DocumentDate?.ToShortDateString())
                    .Replace("{ShipmentName}", ShipmentName)
                    .Replace("{AssignedUserLogin}", AssignedUserLogin)
                    .Replace("{DeliveryAddress}", DeliveryAddress)
                    .Replace("{OrderDate}", OrderDate?.ToShortDateString())
                    ;
            }
        }

        public string OrderErpNumber
        {
            get { return _orderErpNumber; }
            set { _orderErpNumber = value; }
        }

        public string DocumentStorageRealizationStateDisplay
        {
            get { return DocumentStorageRealizationState.GetStringValue(); }
        }

        /// <summary>
        /// The getter never returns null. The setter reads value.Value, so assigning null throws
        /// InvalidOperationException. The assignment goes through DocumentStorageRealizationState
        /// and so marks the entity as modified.
        /// </summary>
        public int? DocumentStorageRealizationStateId
        {
            get { return (int)DocumentStorageRealizationState; }
            set { DocumentStorageRealizationState = (DocumentStorageRealizationStates)value.Value; }
        }

        public DocumentStorageTypes DocumentStorageType { get; set; }

        /// <summary>
        /// Like DocumentStorageRealizationStateId, null cannot be assigned here. However,
        /// DocumentStorageType is an auto-property, so this change is not tracked through
        /// SetEntityState.
        /// </summary>
        public int? DocumentStorageTypeId
        {
            get { return (int) DocumentStorageType; }
            set { DocumentStorageType = (DocumentStorageTypes)value.Value; }
        }

        public string EAN { get; set; }
        
        public int? ForeignId { get; set; }
        public string ForeignNumber { get; set; }
        public int? OrderForeignId { get; set; }
        public string OrderForeignNumber { get; set; }
       
        public int? RealizingUserId { get; set; }
        public string RealizingUserLogin { get; set; }
       
        /// <summary>
        /// Shows the lock holder first, then the realizing user, then the assigned user.
        /// </summary>
        public string UserDisplay => GetUserDisplay();
       
        /// <summary>
        /// When both parts are null this is a single space, not an empty string.
        /// </summary>
        public string ShipmentDisplay => $"{ShipmentName} {ShipmentWaybill}";
        public string ShipmentName { get; set; }
        public string ShipmentReturnWaybill { get; set; }

        public int? SourceWarehouseId { get; set; }
        public DateTime? StorageDate { get; set; }
        public DateTime? StorageDateBegin { get; set; }
        public bool UserFunctionRequired {get;set;}

        /// <summary>
        /// Setting this marks the property as modified for change tracking. The other properties
        /// that call SetEntityState behave the same way, while plain accessors do not.
        /// </summary>
        public string CustomerCode
        {
            get { return _customerCode; }
            set
            {
                _customerCode = value;
                SetEntityState(EntityStateType.Modified, nameof(CustomerCode));
            }
        }

        public int? RealizationTypeId
        {
            get { return ((int)RealizationType);}
            // Unlike the other Id setters, this one turns null into 0 instead of throwing.
            set { RealizationType = (DocumentStorageRealizationTypes)value.GetValueOrDefault();}
        }

        public string RealizationTypeDisplay => RealizationType.GetStringValue();

        public DocumentStorageRealizationStates DocumentStorageRealizationState
        {
            get { return _documentStorageRealizationState; }
            set
            {
                _documentStorageRealizationState = value;
                SetEntityState(EntityStateType.Modified, nameof(DocumentStorageRealizationState));
            }
        }

        public string SourceWarehouseCode
        {
            get { return _sourceWarehouseCode; }
            set
            {

                _sourceWarehouseCode = value;
                SetEntityState(EntityStateType.Modified, nameof(SourceWarehouseCode));
            }
        }

        public string DestinationWarehouseCode
        {
            get { return _destinationWarehouseCode; }
            set
            {
                _destinationWarehouseCode = value;
                SetEntityState(EntityStateType.Modified, nameof(DestinationWarehouseCode));
            }
        }

        public DocumentStorageRealizationTypes RealizationType
        {
            get { return _realizationType; }
            set
            {
                _realizationType = value;
                SetEntityState(EntityStateType.Modified, nameof(RealizationType));
            }
        }

        public int? SourceDocumentStorageId { get; set; }
        public int? SourceDocumentStorageTypeId { get; set; }
        public int? UserFunctionMask { get; set; }
        public int? LockUserId { get; set; }
        public string LockUserLogin { get; set; }
        public DateTime? LockDate { get; set; }

        /// <summary>
        /// Lock status depends only on LockUserId. LockUserLogin and LockDate do not affect it.
        /// </summary>
        public bool IsLocked { get { return LockUserId.HasValue; } }

        public decimal PercentageOfRealization { get; set; }

        /// <summary>
        /// Exactly the three grouped types count as grouped.
        /// </summary>
        public bool IsGroupedDocument
        {
            get
            {
                return
                    DocumentStorageType == DocumentStorageTypes.GMP ||
                    DocumentStorageType == DocumentStorageTypes.GPM ||
                    DocumentStorageType == DocumentStorageTypes.GWM
                    ;
            }
        }

        public int? SourceVirtualWarehouseId
        {
            get { return _sourceVirtualWarehouseId; }
            set { _sourceVirtualWarehouseId = value; }
        }

        public string SourceVirtualWarehouseCode
        {
            get { return _sourceVirtualWarehouseCode; }
            set { _sourceVirtualWarehouseCode = value; }
        }

        public int? DestinationVirtualWarehouseId
        {
            get { return _destinationVirtualWarehouseId; }
            set { _destinationVirtualWarehouseId = value; }
        }

        public string DestinationVirtualWarehouseCode
        {
            get { return _destinationVirtualWarehouseCode; }
            set { _destinationVirtualWarehouseCode = value; }
        }

        public int? DocumentCenterId
        {
            get { return _documentCenterId; }
            set { _documentCenterId = value; }
        }

        public DocumentStorageVerificationsStates VerificationState
        {
            get { return _verificationState; }
            set { _verificationState = value; }
        }

        public int VerificationStateId
        {
            get { return (int) VerificationState; }
            // The cast does not check the value, so an int with no matching enum member is stored
            // as it is.
            set { VerificationState = (DocumentStorageVerificationsStates) value; }
        }

        public DateTime? VerificationDateCreate
        {
            get { return _verificationDateCreate; }
            set { _verificationDateCreate = value; }
        }

        public DateTime? VerificationDateBegin
        {
            get { return _verificationDateBegin; }
            set { _verificationDateBegin = value; }
        }

        public DateTime? VerificationDateCompleted
        {
            get { return _verificationDateCompleted; }
            set { _verificationDateCompleted = value; }
        }

        public decimal? VerificationIncorrectItemQuantity
        {
            get { return _verificationIncorrectItemQuantity; }
            set { _verificationIncorrectItemQuantity = value; }
        }

        public DateTime? LastUpdateDate
        {
            get => _lastUpdateDate;
            set => _lastUpdateDate = value;
        }

        public bool? FullRealization
        {
            get => _fullRealization;
            set => _fullRealization = value;
        }

        public string StackTrace
        {
            get => _stackTrace;
            set
            {
                _stackTrace = value;
                // Values longer than 4000 characters are cut to their first 4000, so a
                // 5000-character trace is stored as characters 0 to 3999. Null is kept as null.
                if (value?.Length > 4000)
                {
                    _stackTrace = value.Substring(0, 4000);
                }
            }
        }

        public int? SourceId
        {
            get => _sourceId;
            set => _sourceId = value;
        }

        public IWarehouse Warehouse
        {
            get => _warehouse;
            set => _warehouse = value;
        }

        public WmsForeignDocumentTypes? ForeignType
        {
            get => _foreignType;
            set
            {
                _foreignType = value;
                SetEntityState(EntityStateType.Modified, nameof(ForeignType));
            }
        }

        /// <summary>
        /// Null maps to null in both directions. The setter goes through ForeignType, so changes
        /// are tracked.
        /// </summary>
        public int? ForeignTypeId
        {
            get => (int?)ForeignType;
            set => ForeignType = (WmsForeignDocumentTypes?) value;
        }

        public IDocumentStorageShipment Shipment 
        {
            get => _shipment;
            set => _shipment = value;
        }

        public int? StocktakingStateId
        { 
            get => _stocktakingStateId;
            set => _stocktakingStateId = value; }

        public string PaymentName
        {
            get => _paymentName;
            set => _paymentName = value;
        }

        public DateTime? PaymentTerm
        {
            get => _paymentTerm;
            set => _paymentTerm = value;
        }

        public int? MobileLocalizationId
        {
            get => _mobileLocalizationId;
            set => _mobileLocalizationId = value;
        }

        public int? MobileDestinationLocationId
        {
            get => _mobileDestinationLocationId;
            set => _mobileDestinationLocationId = value;
        }
        public int? MobileDestinationLocationScanId
        {
            get => _mobileDestinationLocationScanId;
            set => _mobileDestinationLocationScanId = value;
        }

        /// <summary>
        /// The getter reads the field directly. The setter goes through DocumentProcessType, so
        /// assigning an id marks the entity as modified.
        /// </summary>
        public int? DocumentProcessTypeId
        {
            get => (int?)_documentProcessType;
            set => DocumentProcessType = (DocumentProcessTypes?)value;
        }

        public DocumentProcessTypes? DocumentProcessType
        {
            get => _documentProcessType;
            set
            {
                _documentProcessType = value;
                SetEntityState(EntityStateType.Modified, nameof(DocumentProcessType));
            }
        }

        public string DeliveryAddress
        {
            get => _deliveryAddress;
            set => _deliveryAddress = value;
        }

        public DateTime? OrderDate
        {
            get => _orderDate;
            set => _orderDate = value;
        }

        public int? MMSourceWarehouseId
        {
            get => _mmSourceWarehouseId;
            set => _mmSourceWarehouseId = value;
        }

        public int? MMDestinationWarehouseId
        {
            get => _mmDestinationWarehouseId;
            set => _mmDestinationWarehouseId = value;
        }

        public bool IsHold
        {
            get { return _isHold; }
            set { _isHold = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the shared template for every header. A null, empty or whitespace argument resets
        /// it to the default.
        /// </summary>
        public static void SetDocumentHtmlDisplayStringFormat(string documentHtmlDisplayStringFormat)
        {
            _documentHtmlDisplayStringFormat = !string.IsNullOrWhiteSpace(documentHtmlDisplayStringFormat) ? documentHtmlDisplayStringFormat : DocumentHtmlDisplayStringFormatDefault;
        }

        /// <summary>
        /// The fallback here also covers the case where the setter was never called and the field
        /// is still null.
        /// </summary>
        private static string GetDocumentHtmlDisplayStringFormat()
        {
            return !string.IsNullOrWhiteSpace(_documentHtmlDisplayStringFormat) ? _documentHtmlDisplayStringFormat : DocumentHtmlDisplayStringFormatDefault;
        }

        /// <summary>
        /// Whitespace-only logins count as missing. AssignedUserLogin is returned even when it is
        /// null or blank.
        /// </summary>
        private string GetUserDisplay()
        {
            if (!string.IsNullOrWhiteSpace(LockUserLogin))
            {
                return LockUserLogin;
            }

            return !string.IsNullOrWhiteSpace(RealizingUserLogin) ? RealizingUserLogin : AssignedUserLogin;
        }

        #endregion
    }
}
