/*
 * A flat, carrier-specific shipment record linked to a package through PackageId. It holds the
 * receiver's address and contact, package dimensions, weight and quantity, product and type, and
 * service options. Most options are nullable booleans, so "not set" can be told apart from false.
 * PayRecipientInCash and IsReturnShipment are plain booleans and default to false.
 */
using System;

namespace TorvoVel.Shipment.Implementation
{
    public class CourierDataDHL : ICourierDataDHL
    {
        public string AllegroTransactionId { get; set; }
        public string AllegroUserId { get; set; }
        public string ApartmentNumber { get; set; }
        public string City { get; set; }
        public string CollectOnDeliveryForm { get; set; }
        public string Comment { get; set; }
        public string ContactEmail { get; set; }
        public string ContactPerson { get; set; }
        public string ContactPhone { get; set; }
        public string Country { get; set; }
        public bool? DeliveryEvening { get; set; }
        public bool? DeliveryOnSaturday { get; set; }
        /// <summary>
        /// Height, Length, Width, Weight and Quantity are nullable ints, so each can be left unset
        /// independently.
        /// </summary>
        public int? Height { get; set; }
        public string HouseNumber { get; set; }
        public int Id { get; set; }
        public int? Length { get; set; }
        public string Name { get; set; }
        public bool? NonStandard { get; set; }
        public int PackageId { get; set; }
        /// <summary>
        /// A non-nullable flag: an unassigned record reads false, not null.
        /// </summary>
        public bool PayRecipientInCash { get; set; }
        public string PostalCode { get; set; }
        public bool? Preaviso { get; set; }
        public bool? PredeliveryInformation { get; set; }
        public string Product { get; set; }
        public bool? ProofOfDelivery { get; set; }
        public int? Quantity { get; set; }
        /// <summary>
        /// Paired with ReturnOnDeliveryReference, which holds the related text value.
        /// </summary>
        public bool? ReturnOnDelivery { get; set; }
        public string ReturnOnDeliveryReference { get; set; }
        public bool? SelfCollect { get; set; }
        public string Street { get; set; }
        public string Type { get; set; }
        public int? Weight { get; set; }
        public int? Width { get; set; }
        /// <summary>
        /// Paired with ParcelshopNumber, which holds the chosen shop number.
        /// </summary>
        public bool? Parcelshop { get; set; }
        public string ParcelshopNumber { get; set; }
        public bool? SkipRestriction { get; set; }
        public bool IsReturnShipment { get; set; }
    }
}
