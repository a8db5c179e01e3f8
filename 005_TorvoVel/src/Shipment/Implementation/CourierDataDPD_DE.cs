/*
 * A shipment record keyed by Id and PackageId. It holds receiver fields (spelled "Reciver" as in
 * the property names), product, depot, service flags and label output settings. Its parcels are
 * typed by interface, so any ICourierDataDPD_DE_Parcel implementation can be stored.
 */
using System;
using System.Collections.Generic;

namespace TorvoVel.Shipment.Implementation
{
    public class CourierDataDPD_DE : ICourierDataDPD_DE
    {
        public string ReciverName1 { get; set; }
        public string ReciverName2 { get; set; }
        public string ReciverStreet { get; set; }
        public string ReciverHouseNo { get; set; }
        public string ReciverState { get; set; }
        public string ReciverCountry { get; set; }
        public string ReciverZipCode { get; set; }
        public string ReciverCity { get; set; }
        /// <summary>
        /// A 64-bit nullable, so large numeric identifiers fit and absence is null.
        /// </summary>
        public Int64? ReciverGln { get; set; }
        public string ReciverCustomerNumber { get; set; }
        public string ReciverContact { get; set; }
        public string ReciverPhone { get; set; }
        public string ReciverFax { get; set; }
        public string ReciverEmail { get; set; }
        public string ReciverComment { get; set; }
        public string ReciverIAccount { get; set; }
        public string Product { get; set; }
        public string SendingDepot { get; set; }
        /// <summary>
        /// Not initialized here. It stays null until assigned.
        /// </summary>
        public List<ICourierDataDPD_DE_Parcel> Parcels { get; set; }
        public int Id { get; set; }
        public int PackageId { get; set; }
        public string CountrySpecificService { get; set; }
        public bool? ExWorksDelivery { get; set; }
        public bool? Guarantee { get; set; }
        public string OrderType { get; set; }
        public bool? SaturdayDelivery { get; set; }
        public bool? Tyres { get; set; }
        public string PaperFormat { get; set; }
        public string PrinterLanguage { get; set; }
        /// <summary>
        /// Like ReciverGln, stored as a nullable 64-bit integer.
        /// </summary>
        public Int64? ThirdPartyFID_PL { get; set; }
    }
}
