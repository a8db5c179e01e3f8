/*
 * Describes the JSON body a client profile is sent as in an agent request, using Newtonsoft.Json
 * attributes to map each property to a snake_case name. A request holds a version, installation,
 * accounting and tax fields, a list of owners, identification data and company account statuses.
 * Properties marked NullValueHandling.Ignore are left out of the JSON when null. The other
 * properties start as empty strings or empty collections, so an untouched request still writes
 * them.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Optima.Common.Logic.AiAgent.ClientProfile.Agent
{
    /// <summary>
    /// Client profile data sent with an agent request.
    /// </summary>
    public class ClientProfileAgentRequest
    {
        /// <summary>
        /// Version is initialised from this constant, so a new request carries 3 unless the caller
        /// overwrites it.
        /// </summary>
        public const int CurrentVersion = 3;

        [JsonProperty("version")] public int Version { get; set; } = CurrentVersion;
        [JsonProperty("installation_type")] public string InstallationType { get; set; } = string.Empty;
        [JsonProperty("accounting_type")] public string AccountingType { get; set; } = string.Empty;
        [JsonProperty("jpk_v7")] public string JpkV7 { get; set; } = string.Empty;
        [JsonProperty("cit_advances", NullValueHandling = NullValueHandling.Ignore)] public string CitAdvances { get; set; }
        [JsonProperty("taxation_form", NullValueHandling = NullValueHandling.Ignore)] public string TaxationForm { get; set; }
        [JsonProperty("owners")] public IList<ClientProfileAgentOwner> Owners { get; set; } = new List<ClientProfileAgentOwner>();
        [JsonProperty("document_delivery", NullValueHandling = NullValueHandling.Ignore)] public string DocumentDelivery { get; set; }
        [JsonProperty("identification")] public ClientProfileAgentIdentification Identification { get; set; } = new ClientProfileAgentIdentification();
        [JsonProperty("company_accounts")] public IList<string> CompanyAccountStatuses { get; set; } = new List<string>();
    }

    public class ClientProfileAgentOwner
    {
        /// <summary>
        /// Not null-ignored, so the owner number is always written, as 0 when never set.
        /// </summary>
        [JsonProperty("no")] public int Number { get; set; }
        [JsonProperty("pit_advances", NullValueHandling = NullValueHandling.Ignore)] public string PitAdvances { get; set; }
        [JsonProperty("taxation_form", NullValueHandling = NullValueHandling.Ignore)] public string TaxationForm { get; set; }
        /// <summary>
        /// Nullable so that "not known" is left out of the JSON, while an explicit false is still
        /// written.
        /// </summary>
        [JsonProperty("shares_entered", NullValueHandling = NullValueHandling.Ignore)] public bool? SharesEntered { get; set; }
        /// <summary>
        /// Plain int without NullValueHandling, so an owner with no accounts is written as 0 rather
        /// than omitted.
        /// </summary>
        [JsonProperty("account_count")] public int BankAccountCount { get; set; }
    }
}
