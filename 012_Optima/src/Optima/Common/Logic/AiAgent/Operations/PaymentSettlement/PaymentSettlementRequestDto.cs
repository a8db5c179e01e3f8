/*
 * Defines the JSON body of a settlement request: a version string plus two lists, one of record
 * entries and one of payment entries. Each entry carries an id, a direction, a remaining amount as
 * text, a currency and a nested entity. Payments add a number, a due date and optional extra keys.
 * Output is shaped entirely by Newtonsoft attributes, and the only logic is the constructor
 * defaults.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Optima.Common.Logic.AiAgent.Operations.PaymentSettlement
{
    public sealed class PaymentSettlementRequestDto
    {
        /// <summary>
        /// These defaults make a new request serialize with wersja "1" and with empty arrays, not
        /// null, for zapisy and platnosci, so callers only have to add entries.
        /// </summary>
        public PaymentSettlementRequestDto()
        {
            Wersja = "1";
            Zapisy = new List<PaymentSettlementRecordDto>();
            Platnosci = new List<PaymentSettlementPaymentDto>();
        }

        [JsonProperty("wersja")]
        public string Wersja { get; set; }

        [JsonProperty("zapisy")]
        public List<PaymentSettlementRecordDto> Zapisy { get; set; }

        [JsonProperty("platnosci")]
        public List<PaymentSettlementPaymentDto> Platnosci { get; set; }
    }

    public sealed class PaymentSettlementRecordDto
    {
        public PaymentSettlementRecordDto()
        {
        }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("kierunek")]
        public string Kierunek { get; set; }

        /// <summary>
        /// Amounts travel as strings, so the decimal separator and precision are whatever the
        /// caller writes; nothing here parses or checks them.
        /// </summary>
        [JsonProperty("kwotaPozostala")]
        public string KwotaPozostala { get; set; }

        [JsonProperty("waluta")]
        public string Waluta { get; set; }

        /// <summary>
        /// NullValueHandling.Include writes "podmiot": null even when the serializer is set to drop
        /// nulls, so the key still appears for a record with no entity.
        /// </summary>
        [JsonProperty("podmiot", NullValueHandling = NullValueHandling.Include)]
        public PaymentSettlementEntityDto Podmiot { get; set; }

        [JsonProperty("opis")]
        public string Opis { get; set; }
    }

    public sealed class PaymentSettlementPaymentDto
    {
        public PaymentSettlementPaymentDto()
        {
        }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("numer")]
        public string Numer { get; set; }

        /// <summary>
        /// NullValueHandling.Ignore leaves numerObcy out when it is null, and elixirO1 to elixirO4
        /// below do the same, unlike podmiot, which stays as an explicit null.
        /// </summary>
        [JsonProperty("numerObcy", NullValueHandling = NullValueHandling.Ignore)]
        public string NumerObcy { get; set; }

        [JsonProperty("termin")]
        public string Termin { get; set; }

        [JsonProperty("kierunek")]
        public string Kierunek { get; set; }

        [JsonProperty("kwotaPozostala")]
        public string KwotaPozostala { get; set; }

        [JsonProperty("waluta")]
        public string Waluta { get; set; }

        [JsonProperty("podmiot", NullValueHandling = NullValueHandling.Include)]
        public PaymentSettlementEntityDto Podmiot { get; set; }

        [JsonProperty("elixirO1", NullValueHandling = NullValueHandling.Ignore)]
        public string ElixirO1 { get; set; }

        [JsonProperty("elixirO2", NullValueHandling = NullValueHandling.Ignore)]
        public string ElixirO2 { get; set; }

        [JsonProperty("elixirO3", NullValueHandling = NullValueHandling.Ignore)]
        public string ElixirO3 { get; set; }

        [JsonProperty("elixirO4", NullValueHandling = NullValueHandling.Ignore)]
        public string ElixirO4 { get; set; }
    }
}
