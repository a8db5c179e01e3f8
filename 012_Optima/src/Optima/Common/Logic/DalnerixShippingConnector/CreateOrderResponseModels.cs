/*
 * Plain data holders for a shipping exchange: a courier booking request, printed labels and
 * acceptance reports carried as Base64 text, and a shipment order with nested recipient, sender,
 * packages and document references. The types expose only public fields, plus one property, and
 * contain no logic, so any validation or conversion happens in the code that fills or reads them.
 */
using System;
using System.Collections.Generic;

namespace Optima.Common.Logic.DalnerixShippingConnector
{
    /// <summary>
    /// Requests a courier pickup for the orders listed in ids. The arrival date and both hour
    /// bounds are plain strings, so their format is whatever the caller writes.
    /// </summary>
    public class CourierBookedRequest
    {
        public int[] ids;
        public string courierArrivalDate;
        public string courierArrivalHourFrom;
        public string courierArrivalHourTo;
    }

    /// <summary>
    /// Pairs one waybill number with its label encoded as Base64 text; decoding labelBase64 gives
    /// the raw label bytes.
    /// </summary>
    public class Label
    {
        public string waybillNumber;
        public string labelBase64;
    }

    public class PrintLabelsResult
    {
        public string shipperName;
        public List<Label> labelsToDownload;
    }

    /// <summary>
    /// Follows the same Base64 pattern as Label, but is keyed by reportId instead of a waybill
    /// number.
    /// </summary>
    public class AcceptanceReportResult
    {
        public string reportId;
        public string reportBase64;
    }

    public class ShipmentOrderDto
    {
        public int id;
        public int number;
        public string state;
        public DateTime? creationDate;
        public DateTime? modificationDate;

        public string waybillNumber;
        public string trackingUrl;
        public bool returnDocument;
        public string commentsForReturnDocument;
        public bool generateReturnLetter;
        public string payerType;
        public DateTime? shippingDate;
        /// <summary>
        /// Non-nullable decimals such as totalWeight, shipmentCost and cashOnDeliveryCost read 0
        /// when never assigned, so 0 cannot be told apart from a missing value; the nullable
        /// valueOfShipmentInsurance can be.
        /// </summary>
        public decimal totalWeight;
        public string shipperInternalName;
        public decimal shipmentCost;
        public decimal cashOnDeliveryCost;
        public string cashOnDeliveryCurrency;
        public decimal? valueOfShipmentInsurance;
        public string shipmentInsuranceCurrency;
        public string referenceNumber;
        public int? templateId;
        public string templateName;
        public string label;
        public string printingFormat;
        public int pickupOrder;
        public string detailsJson;
        public string errorMessage;
        public string orderId;

        /// <summary>
        /// This is the only property in these types. It is separate from the detailsJson string,
        /// and nothing here keeps the two in step.
        /// </summary>
        public ShipmentOrderDtoDetails Details { get; set; }

        public ShipmentOrderRecipient recipient;
        public ShipmentOrderSender sender;
        public Package[] packages;
        public SourceDocument[] sourceDocuments;
        public ReferenceDocument[] referenceDocuments;

        public string deliveryMethod;
        public string paymentMethod;
        public string paymentStatusForSourceDocument;
        public string commentsFromDocument;
        public DateTime? realizationDate;
        public bool createdInTestMode;
        public string shipmentStatus;
        public string shipmentStatusDescription;
        public string pickUpPointId;
        public string sourceSystem;
        public string apiVersion;
        public string[] shipmentOrderSettings;
    }

    /// <summary>
    /// All three members are nullable, so an unset value stays null rather than becoming 0.
    /// </summary>
    public class ShipmentOrderDtoDetails
    {
        public decimal? shipmentDeclaredValue;
        public int? service;
        public int? serviceType;
    }

    /// <summary>
    /// Package, recipient, sender and both document types each carry tenantId, isValid and
    /// errorMessages, so every nested item can report its own validation state.
    /// </summary>
    public class Package
    {
        public int id;
        public string type;
        public string PackageTypestring;
        public decimal weight;
        public decimal width;
        public decimal height;
        public decimal length;
        public bool nonStandard;
        public string content;
        public string comments;
        public string mpk;
        public string additionalInfo;
        public bool stackable;
        public string waybillNumber;
        public string trackingUrl;

        public string ShipmentOrderStatusstring;
        public string statusDescription;
        public DateTime? statusModificationDate;
        public string idInShipperService;
        public int? orderNumber;
        public decimal volume;
        public int tenantId;
        public bool isValid;
        public string[] errorMessages;
    }

    public class ShipmentOrderRecipient
    {
        public int id;
        public int shipmentOrderId;
        public string acronym;
        public ContactData contactData;
        public int tenantId;
        public bool isValid;
        public string[] errorMessages;
    }

    public class ShipmentOrderSender
    {
        public int id;
        public int shipmentOrderId;
        public ContactData contactData;
        public int tenantId;
        public bool isValid;
        public string[] errorMessages;
    }

    public class SourceDocument
    {
        public int id;
        public string number;
        public int tenantId;
        public bool isValid;
        public string[] errorMessages;
    }

    public class ReferenceDocument
    {
        public int id;
        public string number;
        public int tenantId;
        public bool isValid;
        public string[] errorMessages;
    }
}
