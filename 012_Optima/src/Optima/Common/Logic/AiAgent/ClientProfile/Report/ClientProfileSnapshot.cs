/*
 * Defines the JSON shape of a client profile snapshot for Newtonsoft.Json: a root object with
 * nested types for company, VAT, accounting period, owners and their shares, bank accounts and tax
 * offices. JsonProperty attributes fix each wire key, and Order fixes the root key sequence so
 * schema_version is written first. Members marked NullValueHandling.Ignore are left out when null,
 * while the others are always written. After deserializing, Normalize should be called, because a
 * JSON null replaces the property initializers and would otherwise leave null collections or
 * sub-objects behind.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Optima.Common.Logic.AiAgent.ClientProfile.Report
{
    /// <summary>
    /// Root of the snapshot. Members without NullValueHandling.Ignore are written even when empty,
    /// so the root keys up to cost_method and the list keys are present in any output.
    /// </summary>
    internal sealed class ClientProfileSnapshot
    {
        /// <summary>
        /// SchemaVersion starts at this value, and JsonPrefix repeats the same number in text, so
        /// the two must change together.
        /// </summary>
        public const int CurrentSchemaVersion = 2;

        /// <summary>
        /// Compact serialization of a snapshot whose SchemaVersion is 2 begins with exactly this
        /// text, because schema_version has Order 0 and an int is never null.
        /// </summary>
        public const string JsonPrefix =
            "{\"schema_version\":2,";

        /// <summary>
        /// Deserializing JSON that has schema_version overwrites this default with the stored
        /// number, while JSON without the key keeps 2.
        /// </summary>
        [JsonProperty("schema_version", Order = 0)]
        public int SchemaVersion { get; set; } = CurrentSchemaVersion;
        [JsonProperty("database", Order = 1)]
        public string DatabaseName { get; set; } = string.Empty;
        [JsonProperty("generated_at", Order = 2)]
        public DateTime GeneratedAt { get; set; }
        /// <summary>
        /// Omitted from output when null, whereas RequestHash below defaults to an empty string and
        /// so is written as "".
        /// </summary>
        [JsonProperty("request_id", Order = 3, NullValueHandling = NullValueHandling.Ignore)]
        public string RequestId { get; set; }
        [JsonProperty("request_hash", Order = 4)]
        public string RequestHash { get; set; } = string.Empty;
        [JsonProperty("summary", Order = 5)]
        public string Summary { get; set; } = string.Empty;
        [JsonProperty("alerts", Order = 6)]
        public IList<string> Alerts { get; set; } = new List<string>();
        [JsonProperty("installation_type", Order = 7)]
        public string InstallationType { get; set; } = string.Empty;
        [JsonProperty("accounting_type", Order = 8)]
        public string AccountingType { get; set; } = string.Empty;
        [JsonProperty("jpk_v7", Order = 9)]
        public string JpkV7 { get; set; } = string.Empty;
        [JsonProperty("taxation_form", Order = 10, NullValueHandling = NullValueHandling.Ignore)]
        public string TaxationForm { get; set; }
        [JsonProperty("cit_advances", Order = 11, NullValueHandling = NullValueHandling.Ignore)]
        public string CitAdvances { get; set; }
        /// <summary>
        /// Nullable so an unknown rate is left out of the JSON instead of being written as 0.
        /// </summary>
        [JsonProperty("cit_rate", Order = 12, NullValueHandling = NullValueHandling.Ignore)]
        public int? CitRate { get; set; }
        [JsonProperty("document_delivery", Order = 13, NullValueHandling = NullValueHandling.Ignore)]
        public string DocumentDelivery { get; set; }
        [JsonProperty("document_exchange_client", Order = 14, NullValueHandling = NullValueHandling.Ignore)]
        public string DocumentExchangeClient { get; set; }
        [JsonProperty("company", Order = 15)]
        public ClientProfileSnapshotCompany Company { get; set; } = new ClientProfileSnapshotCompany();
        [JsonProperty("vat", Order = 16)]
        public ClientProfileSnapshotVat Vat { get; set; } = new ClientProfileSnapshotVat();
        [JsonProperty("cost_method", Order = 17)]
        public string CostMethod { get; set; } = string.Empty;
        /// <summary>
        /// No initializer and not filled by Normalize, so readers must allow this to be null.
        /// </summary>
        [JsonProperty("accounting_period", Order = 18, NullValueHandling = NullValueHandling.Ignore)]
        public ClientProfileSnapshotPeriod AccountingPeriod { get; set; }
        [JsonProperty("cost_layout", Order = 19, NullValueHandling = NullValueHandling.Ignore)]
        public string CostLayout { get; set; }
        [JsonProperty("lump_sum_settlement", Order = 20, NullValueHandling = NullValueHandling.Ignore)]
        public string LumpSumSettlement { get; set; }
        [JsonProperty("payroll_declarations", Order = 21)]
        public IList<string> PayrollDeclarations { get; set; } = new List<string>();
        [JsonProperty("other_declarations", Order = 22)]
        public IList<string> OtherDeclarations { get; set; } = new List<string>();
        [JsonProperty("owners", Order = 23)]
        public IList<ClientProfileSnapshotOwner> Owners { get; set; } = new List<ClientProfileSnapshotOwner>();
        [JsonProperty("company_accounts", Order = 24)]
        public IList<ClientProfileSnapshotAccount> CompanyAccounts { get; set; } = new List<ClientProfileSnapshotAccount>();
        [JsonProperty("tax_offices", Order = 25)]
        public ClientProfileSnapshotTaxOffices TaxOffices { get; set; } = new ClientProfileSnapshotTaxOffices();
        [JsonProperty("tax_micro_account", Order = 26, NullValueHandling = NullValueHandling.Ignore)]
        public string TaxMicroAccount { get; set; }

        /// <summary>
        /// Repairs a snapshot after deserialization so callers can use the collections and
        /// sub-objects without null checks.
        /// </summary>
        public void Normalize()
        {
            // Only a UTC timestamp is converted to local time; Local and Unspecified values are
            // kept as they are, so a value is never shifted twice.
            if (GeneratedAt.Kind == DateTimeKind.Utc)
            {
                GeneratedAt = GeneratedAt.ToLocalTime();
            }

            // A key present in JSON as null assigns null over the initializer; each of these is
            // replaced with an empty instance. Nullable scalars and AccountingPeriod are left
            // untouched.
            Alerts = Alerts ?? new List<string>();
            Company = Company ?? new ClientProfileSnapshotCompany();
            Vat = Vat ?? new ClientProfileSnapshotVat();
            PayrollDeclarations = PayrollDeclarations ?? new List<string>();
            OtherDeclarations = OtherDeclarations ?? new List<string>();
            Owners = Owners ?? new List<ClientProfileSnapshotOwner>();
            CompanyAccounts = CompanyAccounts ?? new List<ClientProfileSnapshotAccount>();
            TaxOffices = TaxOffices ?? new ClientProfileSnapshotTaxOffices();

            // Owner objects are created by the deserializer, so their list needs the same null
            // repair as the root lists.
            foreach (ClientProfileSnapshotOwner owner in Owners)
            {
                owner.TaxMicroAccounts = owner.TaxMicroAccounts ?? new List<string>();
            }
        }
    }

    /// <summary>
    /// Only name is always written; every other company field is dropped from output when null.
    /// </summary>
    internal sealed class ClientProfileSnapshotCompany
    {
        [JsonProperty("name")]
        public string Name { get; set; } = string.Empty;
        [JsonProperty("nip", NullValueHandling = NullValueHandling.Ignore)]
        public string Nip { get; set; }
        [JsonProperty("regon", NullValueHandling = NullValueHandling.Ignore)]
        public string Regon { get; set; }
        [JsonProperty("address", NullValueHandling = NullValueHandling.Ignore)]
        public string Address { get; set; }
        [JsonProperty("phone", NullValueHandling = NullValueHandling.Ignore)]
        public string Phone { get; set; }
        [JsonProperty("email", NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }
        [JsonProperty("activity_kind", NullValueHandling = NullValueHandling.Ignore)]
        public string ActivityKind { get; set; }
    }

    /// <summary>
    /// Both fields default to empty strings and are always written.
    /// </summary>
    internal sealed class ClientProfileSnapshotVat
    {
        [JsonProperty("method")]
        public string Method { get; set; } = string.Empty;
        [JsonProperty("status")]
        public string Status { get; set; } = string.Empty;
    }

    /// <summary>
    /// Bounds are plain strings, so the date format is whatever the producer put in.
    /// </summary>
    internal sealed class ClientProfileSnapshotPeriod
    {
        [JsonProperty("from")]
        public string From { get; set; } = string.Empty;
        [JsonProperty("to")]
        public string To { get; set; } = string.Empty;
    }

    /// <summary>
    /// Number is an int and is written as 0 when unset; share and the tax fields are dropped when
    /// null.
    /// </summary>
    internal sealed class ClientProfileSnapshotOwner
    {
        [JsonProperty("no")]
        public int Number { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; } = string.Empty;
        [JsonProperty("taxation_form", NullValueHandling = NullValueHandling.Ignore)]
        public string TaxationForm { get; set; }
        [JsonProperty("pit_advances", NullValueHandling = NullValueHandling.Ignore)]
        public string PitAdvances { get; set; }
        [JsonProperty("share", NullValueHandling = NullValueHandling.Ignore)]
        public ClientProfileSnapshotShare Share { get; set; }
        /// <summary>
        /// Always written, so an owner without accounts produces an empty array once Normalize has
        /// run.
        /// </summary>
        [JsonProperty("tax_micro_accounts")]
        public IList<string> TaxMicroAccounts { get; set; } = new List<string>();
    }

    /// <summary>
    /// Numerator and denominator are strings, so no arithmetic or validation happens here.
    /// </summary>
    internal sealed class ClientProfileSnapshotShare
    {
        [JsonProperty("numerator")]
        public string Numerator { get; set; } = string.Empty;
        [JsonProperty("denominator")]
        public string Denominator { get; set; } = string.Empty;
    }

    /// <summary>
    /// Currency is dropped when null; white_list is always written, as "" if unset.
    /// </summary>
    internal sealed class ClientProfileSnapshotAccount
    {
        [JsonProperty("name")]
        public string Name { get; set; } = string.Empty;
        [JsonProperty("number")]
        public string Number { get; set; } = string.Empty;
        [JsonProperty("currency", NullValueHandling = NullValueHandling.Ignore)]
        public string Currency { get; set; }
        [JsonProperty("white_list")]
        public string WhiteList { get; set; } = string.Empty;
    }

    /// <summary>
    /// All four fields may be null and are then omitted from the JSON.
    /// </summary>
    internal sealed class ClientProfileSnapshotTaxOffices
    {
        [JsonProperty("income_tax", NullValueHandling = NullValueHandling.Ignore)]
        public string IncomeTax { get; set; }
        [JsonProperty("vat", NullValueHandling = NullValueHandling.Ignore)]
        public string Vat { get; set; }
        /// <summary>
        /// Nullable bool keeps unknown, which is omitted, apart from an explicit false, which is
        /// written.
        /// </summary>
        [JsonProperty("income_tax_applicable", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IncomeTaxApplicable { get; set; }
        [JsonProperty("vat_applicable", NullValueHandling = NullValueHandling.Ignore)]
        public bool? VatApplicable { get; set; }
    }
}
