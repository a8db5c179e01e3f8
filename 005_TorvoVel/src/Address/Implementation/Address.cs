/*
 * Plain serializable implementation of IAddress with one auto-property per interface member and no
 * logic. It can be filled directly or through the address extension methods.
 */
using System;

namespace TorvoVel.Address.Implementation
{
	/// <summary>
	/// Marked [Serializable] so instances can go through binary serialization. No field is marked
	/// optional, so the stored layout and this class must match.
	/// </summary>
	[Serializable]
	public class Address : IAddress
	{
		public int? Id { get; set; }
		public string Code { get; set; }
		public string Email { get; set; }
		public string Name1 { get; set; }
		public string Name2 { get; set; }
		public string Name3 { get; set; }

        public string ContactFirstName { get; set; }
        public string ContactLastName { get; set; }

        /// <summary>
        /// Kept as two separate strings. SetVatNumberAuto sets the prefix to an empty string when
        /// it finds no prefix.
        /// </summary>
        public string VatNumber { get; set; }
		public string VatNumberPrefix { get; set; }
		public string PhoneNumber1 { get; set; }
		public string PhoneNumber2 { get; set; }
		public string CountryISO { get; set; }
		public string ZipCode { get; set; }
		public string Street1 { get; set; }
		public string Street2 { get; set; }
		public string BuildingNo { get; set; }
		public string FlatNo { get; set; }
		public string City { get; set; }
		public string Country { get; set; }
		public string Province { get; set; }

		public string Community { get; set; }
		public string District { get; set; }

		public string GLN { get; set; }
		public string FAX { get; set; }
		public string GSM { get; set; }

		public string PointOfDelivery { get; set; }

		public string AlternativePointOfDelivery { get; set; }

		public string PointOfDeliveryId { get; set; }

		/// <summary>
		/// ArchivingDate and ArchivedId are nullable and stay null for addresses that were never
		/// archived.
		/// </summary>
		public DateTime? ArchivingDate { get; set; }
		public int? ArchivedId { get; set; }

		public int? ForeignId { get; set; }


		public int? IntegrationId { get; set; }


		public bool? IsDefault { get; set; }


	}
}
