/*
 * A plain mutable record of shipment and recipient data: amounts, invoice and order numbers,
 * contact details, address parts, payment, currency, weight and delivery values. It contains no
 * logic. It is reached from DocumentStorageItemExtended through its Shipment property.
 */
using System;

namespace TorvoVel.Document.DocumentStorage.Implementation
{
    public class DocumentStorageShipment : IDocumentStorageShipment
    {
        public int Id { get; set; }
        public int HeaderId { get; set; }
        public string ErpDeliveryName { get; set; }
        /// <summary>
        /// DocumentAmount and DocumentAmountEur are independent values. Nothing here converts
        /// between them or checks that they agree, and the same is true of DeliveryValue and
        /// DeliveryValueEur.
        /// </summary>
        public decimal? DocumentAmount { get; set; }
        public decimal? DocumentAmountEur { get; set; }
        public string DocumentNumberSalesInvoice { get; set; }
        public string DocumentNumberOrder { get; set; }
        public string Email { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string ContactFirstName { get; set; }
        public string ContactLastName { get; set; }
        public string VatNumber { get; set; }
        public string PhoneNumber1 { get; set; }
        public string PhoneNumber2 { get; set; }
        public string Country { get; set; }
        public string CountryIso { get; set; }
        public string ZipCode { get; set; }
        public string Street1 { get; set; }
        public string Street2 { get; set; }
        public string BuildingNumber { get; set; }
        public string FlatNumber { get; set; }
        public string City { get; set; }
        public string PaymentMethod { get; set; }
        public string Currency { get; set; }
        public string OrderDescription { get; set; }
        public decimal? TotalWeight { get; set; }
        public decimal? DeliveryValue { get; set; }
        public decimal? DeliveryValueEur { get; set; }
        public string Province { get; set; }
        public DateTime? InvoiceDate { get; set; }
        /// <summary>
        /// A separate free-text field. It is not built from Street1, City, ZipCode or the other
        /// address parts, which are set on their own.
        /// </summary>
        public string DeliveryAddress { get; set; }
    }
}
