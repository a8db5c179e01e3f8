/*
 * Plain data holder for one contact person's address record. It holds the person's first and last
 * names and three name lines, the postal address parts, phones, fax and email, a VAT number kept
 * apart from its prefix, delivery point fields, and archiving and foreign ids. It has no logic;
 * every member is an auto-property.
 */
using System;
using TorvoVel.Address.Implementation;
using TorvoVel.Enums;

namespace TorvoVel.Customer.Implementation
{
    /// <summary>
    /// Adres dodatkowej osoby kontaktowej.
    /// </summary>
    public class CustomerContact : ICustomerContact
    {
        public string BuildingNo { get; set; }
        public string City { get; set; }
        public string Code { get; set; }
        public string Community { get; set; }
        public string ContactFirstName { get; set; }
        public string ContactLastName { get; set; }
        /// <summary>
        /// Country holds a name and CountryISO holds a code; they are separate fields, and nothing
        /// here keeps them in step.
        /// </summary>
        public string Country { get; set; }
        public string CountryISO { get; set; }
        public string District { get; set; }
        public string Email { get; set; }
        public string FAX { get; set; }
        public string FlatNo { get; set; }
        public string GLN { get; set; }
        public string GSM { get; set; }
        public int? Id { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
        /// <summary>
        /// PhoneNumber1, PhoneNumber2 and GSM are three independent fields; none of them is filled
        /// from the others.
        /// </summary>
        public string PhoneNumber1 { get; set; }
        public string PhoneNumber2 { get; set; }
        public string Province { get; set; }
        public string Street1 { get; set; }
        public string Street2 { get; set; }
        /// <summary>
        /// The number and its prefix are stored apart, so a full VAT number is the prefix followed
        /// by this value.
        /// </summary>
        public string VatNumber { get; set; }
        public string VatNumberPrefix { get; set; }
        public string ZipCode { get; set; }
        public string PointOfDelivery { get; set; }
        public string AlternativePointOfDelivery { get; set; }
        /// <summary>
        /// Unlike Id, which is an int?, this id is a string, so it is kept as text and is never
        /// parsed.
        /// </summary>
        public string PointOfDeliveryId { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Data archiwizacji adresu.
        /// </summary>
        public DateTime? ArchivingDate { get; set; }

        /// <summary>
        /// Id arkwowizacji adresu.
        /// </summary>
        public int? ArchivedId { get; set; }

        /// <summary>
        /// Id adresu w DMS.
        /// </summary>
        public int? ForeignId { get; set; }

        /// <summary>
        /// Id adresu internetowego.
        /// </summary>
        public int? IntegrationId { get; set; }

        /// <summary>
        /// Czy ten adres jest domyślny.
        /// </summary>
        public bool? IsDefault { get; set; }
    }
}
