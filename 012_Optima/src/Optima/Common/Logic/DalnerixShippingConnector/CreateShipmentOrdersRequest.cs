/*
 * Request body for creating shipment orders, built as a field-only object. Its constructor presets
 * both currencies, the uniqueness flag and single-entry document number arrays before callers fill
 * in the rest.
 */
using System;


namespace Optima.Common.Logic.DalnerixShippingConnector
{
    public class CreateShipmentOrdersRequest
    {
        public CreateShipmentOrdersRequest()
        {
            shipmentInsuranceCurrency = "PLN";
            cashOnDeliveryCurrency = "PLN";
            isUniqueDocument = false;
            // Both document number arrays start with one empty-string entry, so their Length is 1,
            // not 0, and a caller that never overwrites them still passes one blank number.
            sourceDocumentsNumbers = new string[]{ "" };
            referenceDocumentsNumbers = new string[] { "" }; 
        }
        public string shipperInternalName;
        public string recipientAcronym;
        public ContactData recipientContactData;
        public ContactData senderContactData;
        public decimal? valueOfShipmentInsurance;
        public string shipmentInsuranceCurrency;
        /// <summary>
        /// This is nullable here, unlike the decimal cashOnDeliveryCost on ShipmentOrderDto, so
        /// leaving it null is distinguishable from a zero amount.
        /// </summary>
        public decimal? cashOnDeliveryCost;
        public string cashOnDeliveryCurrency;
        public ShipmentOrdersPackage[] packages;
        public string[] sourceDocumentsNumbers;
        public string[] referenceDocumentsNumbers;
        public string deliveryMethod;
        public string paymentMethod;
        public string paymentStatusForSourceDocument;
        public string commentsFromDocument;
        public string content;
        public DateTime? realizationDate;
        public DateTime? shippingDate;
        public bool isUniqueDocument;
        public string sourceSystem;
        public bool? returnDocument;
        public int? returnDocumentType;
        public string valueOfMPK;
        public string pickUpPointId;
        public string senderPointId;
        public string bankTransferTitle;
        public string bankAccountNumber;
        public string[] shipmentOrderSettings;
        public int? shipperService;
    }
}
