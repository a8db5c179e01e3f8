/*
 * A shipment record for one package. Unlike most sibling data classes it derives from
 * WelbelioBusinessObject, but its auto-properties never call SetEntityState. It holds the receiver
 * as a company or a person, address and contact, parcel size, type and weight, a sub-parcel list,
 * and service and payment options.
 */
using TorvoVel.Main.Implementation;
using System.Collections.Generic;

namespace TorvoVel.Shipment.Implementation
{
    public class CourierDataFedex : WelbelioBusinessObject, ICourierDataFedex
    {
        public string BuildingNo { get; set; }
        public string City { get; set; }
        public bool IsCompany { get; set; }
        public string Company { get; set; }
        public string CountryCode { get; set; }
        public string Email { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public int PackageId { get; set; }
        public string Phone { get; set; }
        public string PostalCode { get; set; }
        public string Street { get; set; }
        public string VatNo { get; set; }
        public string Surname { get; set; }
        /// <summary>
        /// Null until assigned. Each SubParcelFedex links back through CourierDataFedExId.
        /// </summary>
        public List<SubParcelFedex> SubParcels { get; set; }
        public int? SizeX { get; set; }
        public int? SizeY { get; set; }
        public int? SizeZ { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// A non-nullable double, so an unset weight reads 0.
        /// </summary>
        public double Weight { get; set; }
        /// <summary>
        /// A string here, unlike the int CourierId used elsewhere in these classes.
        /// </summary>
        public string CourierId { get; set; }
        public string BankAccountNumber { get; set; }
        public bool? NextDay10 { get; set; }
        public bool? NextDay12 { get; set; }
        public bool? SaturdayDelivery { get; set; }
        public string PaymentType { get; set; }
        public bool RodService { get; set; }
    }
}
