/*
 * Serializable VAT rate: a group name with an optional value and type.
 */
using TorvoVel.Enums;
using System;

namespace TorvoVel.Vats.Implementation
{
	[Serializable]
	public class VatRate : IVatRate
	{
		public string VatGroup { get; set; }

		public decimal? VatValue { get; set; }

		public VatTypes? VatType { get; set; }
	}
}
