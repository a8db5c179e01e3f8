/*
 * Holds the description of the AI agent terms. It comes either from the JSON of the terms request,
 * read with Newtonsoft.Json, or from the consent state. The service keeps a description only when
 * ConsentFormUrl is non-blank, and that address is the one it opens.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Optima.Common.Logic.AiAgent

{
    /// <summary>
    /// Each property maps to a snake_case JSON key through JsonProperty. A key missing from the
    /// JSON leaves its property at its default, so a missing application_id gives a null
    /// ApplicationId rather than 0.
    /// </summary>
    internal sealed class AiAgentsTerms
    {
        /// <summary>
        /// Identyfikator aplikacji w AI Hubie (<c>application_id</c>).
        /// </summary>
        [JsonProperty("application_id")]

        public int? ApplicationId { get; set; }

        /// <summary>
        /// Wersja Regulaminu, na którą klient wyraża zgodę.
        /// </summary>
        [JsonProperty("agreement_version_id")]

        public string AgreementVersionId { get; set; }

        /// <summary>Adres formularza zbierającego zgodę klienta; <see cref="Optima.Common.Logic.AiAgent.AiAgentsTermsService"/> otwiera go w przeglądarce, z NIP-em i emailem operatora.</summary>
        [JsonProperty("consent_form_url")]

        public string ConsentFormUrl { get; set; }

        /// <summary>
        /// Adres Regulaminu Agentów AI.
        /// </summary>
        [JsonProperty("terms_document_url")]

        public string TermsDocumentUrl { get; set; }

        /// <summary>Treść Regulaminu.</summary>
        [JsonProperty("content")]

        public string Content { get; set; }

        /// <summary>
        /// Linki odpowiadające makrom w
        /// <see cref="Optima.Common.Logic.AiAgent.AiAgentsTerms.Content"/>.
        /// </summary>
        [JsonProperty("content_links")]

        public List<AiAgentsTermsLink> ContentLinks { get; set; }
    }
}
