/*
 * One parcel of a shipment. It links to its parent record through the nullable
 * CourierDataDPD_DE_Id and to a package through PackageId. It carries sizes, weight, volume,
 * waybill and label numbers, and four customer references. It also holds higher-insurance amount
 * and currency, cash-on-delivery amount, currency, purpose and bank details, info lines and return
 * or swap flags. Nearly every field is nullable, so unset options stay distinct from zero or
 * false.
 */
namespace TorvoVel.Shipment.Implementation
{
    public class CourierDataDPD_DE_Parcel : ICourierDataDPD_DE_Parcel
    {
        public bool? Cod { get; set; }
        public int Id { get; set; }
        public int? CourierDataDPD_DE_Id { get; set; }
        public string Content { get; set; }
        public int? SizeX { get; set; }
        public int? SizeY { get; set; }
        public int? SizeZ { get; set; }
        public int? Weight { get; set; }
        public string Waybill { get; set; }
        public string ParcelLabelNumber { get; set; }
        public string CustomerReferenceNumber1 { get; set; }
        public string CustomerReferenceNumber2 { get; set; }
        public string CustomerReferenceNumber3 { get; set; }
        public string CustomerReferenceNumber4 { get; set; }
        public bool? Swap { get; set; }
        public int? Volume { get; set; }
        public bool? HazardousLimitedQuantities { get; set; }
        /// <summary>
        /// Stored as a nullable long, with its currency kept separately in HigherInsuranceCurrency.
        /// </summary>
        public long? HigherInsuranceAmount { get; set; }
        public string HigherInsuranceCurrency { get; set; }
        public int? AddService { get; set; }
        public int? MessageNumber { get; set; }
        public string ParcelFunction { get; set; }
        public string Parameter { get; set; }
        /// <summary>
        /// Decimal keeps the amount's exact digits. Its currency is kept in CodCurrency.
        /// </summary>
        public decimal? CodAmount { get; set; }
        public string CodCurrency { get; set; }
        public int? CodInkasso { get; set; }
        public string CodPurpose { get; set; }
        public string CodBankCode { get; set; }
        public string CodBankName { get; set; }
        public string CodBankAccountNumber { get; set; }
        public string CodBankAccountHolder { get; set; }
        public string CodIban { get; set; }
        public string CodBic { get; set; }
        /// <summary>
        /// Toggles whether Info1 is printed on the parcel label.
        /// </summary>
        public bool? PrintInfo1OnParcelLabel { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public bool? Returns { get; set; }

        /// <summary>
        /// Non-nullable, so an unassigned parcel reads 0.
        /// </summary>
        public int PackageId { get; set; }

    }
}
