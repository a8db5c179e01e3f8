using Newtonsoft.Json;
using System.Collections.Generic;

namespace Optima.Common.Logic.AiAgent.Operations.PaymentSettlement
{
	/// <summary>
	/// Encja wymieniana z agentem płatności (PayAgent): faktura zakupu, dokument wydatku
	/// lub transakcja bankowa.
	/// </summary>
	public sealed class PaymentSettlementEntityDto
	{
		/// <summary>
		/// Identifier of the entity whose kind is given by Typ; the same number may occur under
		/// different kinds.
		/// </summary>
		[JsonProperty("id")]
		public int Id { get; set; }

		/// <summary> "RZ", "TW" lub "TR". </summary>
		[JsonProperty("typ")]
		public string Typ { get; set; }

		[JsonProperty("kod")]
		public string Kod { get; set; }

		[JsonProperty("nazwa")]
		public string Nazwa { get; set; }

		/// <summary>
		/// Omitted from the JSON when null, so entities without this value carry no "nip" key at
		/// all.
		/// </summary>
		[JsonProperty("nip", NullValueHandling = NullValueHandling.Ignore)]
		public string Nip { get; set; }
	}

	/// <summary>
	/// Odpowiedź z PayAgenta opisująca jedną dopasowaną parę.
	/// </summary>
	public sealed class PaymentSettlementPairDto
	{
		/// <summary>
		/// Id zapisu rozrachunku, którego dotyczy propozycja.
		/// </summary>
		[JsonProperty("idZapisu")]
		public string IdZapisu { get; set; }

		/// <summary>
		/// Id płatności, które pokrywają ten zapis: jedna albo kilka.
		/// </summary>
		[JsonProperty("idPlatnosci")]
		public List<string> IdPlatnosci { get; set; }

		/// <summary>Pewność dopasowania w skali 0–100 (100 = pewne).</summary>
		[JsonProperty("pewnosc")]
		public int Pewnosc { get; set; }

		/// <summary>
		/// Free-text justification returned alongside the confidence; the code does not parse it.
		/// </summary>
		[JsonProperty("podstawa")]
		public string Podstawa { get; set; }
	}

	/// <summary>
	/// Odpowiedź PayAgenta na żądanie dopasowania bankowego (type=answer).
	/// </summary>
	public sealed class PaymentSettlementResponseDto
	{
		[JsonProperty("wersja")]
		public string Wersja { get; set; }

		/// <summary>
		/// One entry per matched settlement record; a record covered by several payments lists them
		/// all in one pair.
		/// </summary>
		[JsonProperty("pary")]
		public List<PaymentSettlementPairDto> Pary { get; set; }
	}
}
