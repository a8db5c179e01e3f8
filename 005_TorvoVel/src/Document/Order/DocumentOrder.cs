/*
 * Represents one order document that extends the base Document with dates, warehouse, payment,
 * customer, delivery, VAT and attribute data, plus a list of order items. Most members are plain
 * properties. CustomerId and CustomerCode fall back to the attached Customer object when no
 * explicit value was set. Only DocumentItems is created by the constructor. Every other list stays
 * null until assigned.
 */
using TorvoVel.Attribute;
using TorvoVel.Customer;
using TorvoVel.Document.DocumentOrder;
using TorvoVel.Document.Implementation;
using TorvoVel.Enums;
using TorvoVel.Vats;
using System;
using System.Collections.Generic;

namespace TorvoVel.Document.Order
{
    /// <summary>
    /// Marked Serializable, but without any OptionalField markers, so serialized streams are
    /// expected to contain every field.
    /// </summary>
    [Serializable]
    public class DocumentOrder : TorvoVel.Document.Implementation.Document, IDocumentOrder
    {

        #region NAMESPACE: TorvoVel.Document.DocumentOrder
        #region Private fields
        private DateTime? _dateIssue;
        private DateTime? _dateReservation;
        private DateTime? _dateRealization;
        private string _documentVersion;
        private string _warehouseCode;
        private int? _warehouseId;
        private string _description;
        private string _sourceName;
        private string _paymentFormName;

        private int? _paymentDays;
        private DateTime? _dateLastModification;

        private int? _customerId;
        private string _customerCode;
        private string _customerPayerCode;

        private string _targetCustomerCode;
        #endregion

        #region Constructors

        /// <summary>
        /// Starting with an empty item list lets callers add items without a null check. The setter
        /// can still replace the list with null.
        /// </summary>
        public DocumentOrder()
        {
            this.DocumentItems = new List<IDocumentOrderItem>();
        }
        #endregion

        #region Public properties
        public DateTime? DateIssue { get => _dateIssue; set => _dateIssue = value; }
        public DateTime? DateReservation { get => _dateReservation; set => _dateReservation = value; }
        public DateTime? DateRealization { get => _dateRealization; set => _dateRealization = value; }
        public string DocumentVersion { get => _documentVersion; set => _documentVersion = value; }
        public string WarehouseCode { get => _warehouseCode; set => _warehouseCode = value; }
        public int? WarehouseId { get => _warehouseId; set => _warehouseId = value; }
        public string Description { get => _description; set => _description = value; }
        public string SourceName { get => _sourceName; set => _sourceName = value; }
        public string PaymentFormName { get => _paymentFormName; set => _paymentFormName = value; }
        public bool? RemoveStatus { get; set; }

        public int? PaymentDays { get => _paymentDays; set => _paymentDays = value; }

        /// <summary>
        /// The constructor creates this list. AttributeList, DescriptionErrorList and
        /// AdditionalFields are not created and start as null.
        /// </summary>
        public List<IDocumentOrderItem> DocumentItems { get; set; }
        public DateTime? DateLastModification { get => _dateLastModification; set => _dateLastModification = value; }
        public string CurrencyCode { get; set; }


        /// <summary>
        /// An explicitly set id wins. Only when it is null does the getter use the attached
        /// Customer. For example, no id with Customer.Id 42 reads 42, and setting 7 reads 7
        /// whatever Customer holds. Setting null brings the fallback back.
        /// </summary>
        public int? CustomerId { get => _customerId == null && this.Customer != null ? this.Customer.Id : _customerId; set => _customerId = value; }
        public ICustomer Customer { get; set; }

        public string DescriptionStackTrace { get; set; }

        public string DeliveryTypeName { get; set; }

        public int? DeliveryTypeId { get; set; }

        /// <summary>
        /// DeliveryValue, DeliveryValueNet and DeliveryValueGross are stored separately. Nothing
        /// here derives one from another or applies DeliveryVatRate.
        /// </summary>
        public decimal? DeliveryValue { get; set; }

        public decimal? DeliveryValueNet { get; set; }

        public decimal? DeliveryValueGross { get; set; }

        public IVatRate DeliveryVatRate { get; set; }
        public string Serial { get; set; }
        public int? ExpoNormInt { get; set; }
        public int? DeliveryAddressId { get; set; }
        /// <summary>
        /// Same fallback as CustomerId. Only null triggers it, so an explicitly set empty string is
        /// returned as is and does not fall back to Customer.Code.
        /// </summary>
        public string CustomerCode { get => _customerCode == null && this.Customer != null ? this.Customer.Code : _customerCode; set => _customerCode = value; }

        /// <summary>
        /// No fallback for the payer code or the target code. These values do not come from
        /// Customer or TargetCustomer even when those objects are set.
        /// </summary>
        public string CustomerPayerCode { get => _customerPayerCode; set => _customerPayerCode = value; }
        public int? CustomerPayerId { get; set; }
        public int? CustomerPayerAddressId { get; set; }
        public string TargetCustomerCode { get => _targetCustomerCode; set => _targetCustomerCode = value; }
        public StatusOfReadyForProcessing? StatusOfReadyForProcessing { get; set; }
        public DocumentOrderTypes DocumentOrderType { get; set; }
        public bool UseInternationalData { get; set; }
        public SalesOrderResources Resources { get; set; }
        public string ForeignNumber { get; set; }
        public int? ForeignId { get; set; }
        public int? PaymentFormId { get; set; }
        public int? CustomerAddressId { get; set; }
        public VatFlags VatFlag { get; set; }
        public List<IAttribute> AttributeList { get; set; }
        public string DestinationCountryISO { get; set; }
        public SalesDocumentTypes? SalesDocumentType { get; set; }
        public List<string> DescriptionErrorList { get; set; }
        public string SourceFile { get; set; }

        public int? ModuleAccountId { get; set; }
        public int? StatusId { get; set; }
        public int? TypeId { get; set; }

        public string ModuleAccountName { get; set; }
        public string StatusName { get; set; }
        public string AccountManagerCode { get; set; }
        public ICustomer TargetCustomer { get; set; }
        public DateTime? ExpiriationDate { get; set; }

        public bool PartialFulFilment { get; set; }
        public int? SourceId { get; set; }
        public bool ParametersSourceV2 { get; set; }
        public string OrderErpNumber { get; set; }
        public DateTime? DatePlannedDispatch { get; set; }
        #endregion
        #endregion
        public List<IAttribute> AdditionalFields { get; set; }

        public string ShopDeliveryName { get; set; }
    }
}
