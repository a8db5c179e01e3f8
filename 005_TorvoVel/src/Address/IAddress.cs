/*
 * Contract for a postal and contact address with mutable properties only. It covers identity keys,
 * archiving data, three name lines, contact person, VAT number and prefix, phone numbers, location
 * parts down to flat number, GLN and delivery points. Nullable ints and dates mark values that may
 * be absent.
 */
using System;

namespace TorvoVel.Address
{
    public interface IAddress
    {
		DateTime? ArchivingDate { get; set; }
		int? ArchivedId { get; set; }
        int? Id { get; set; }	
        string Code { get; set; }		
        string Email { get; set; }
        int? ForeignId { get; set; }		
        int? IntegrationId { get; set; }
        bool? IsDefault { get; set; }
        /// <summary>
        /// Name1 to Name3 are joined, in order, by GetFullName.
        /// </summary>
        string Name1 { get; set; }			
        string Name2 { get; set; }		
        string Name3 { get; set; }
        string ContactFirstName { get; set; }
        string ContactLastName { get; set; }
        /// <summary>
        /// VatNumber and VatNumberPrefix are written together by SetVatNumberAuto, which keeps the
        /// prefix out of the number.
        /// </summary>
        string VatNumber { get; set; }
        string VatNumberPrefix { get; set; }
        string PhoneNumber1 { get; set; }
        string PhoneNumber2 { get; set; }
		string FAX { get; set; }
		string GSM { get; set; }
        string Country { get; set; }
        string CountryISO { get; set; }
        string ZipCode { get; set; }
        /// <summary>
        /// Street1, Street2, BuildingNo and FlatNo feed GetStreetNameAndNumber in that order.
        /// </summary>
        string Street1 { get; set; }
        string Street2 { get; set; }
        string BuildingNo { get; set; }
        string FlatNo { get; set; }
        string City { get; set; }		
        string Province { get; set; }
        string Community { get; set; }
        string District { get; set; }
		string GLN { get; set; }
        string PointOfDelivery { get; set; }
        string AlternativePointOfDelivery { get; set; }
        string PointOfDeliveryId { get; set; }

    }
}
