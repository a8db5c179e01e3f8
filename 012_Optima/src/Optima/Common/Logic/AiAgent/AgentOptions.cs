using System;
using System.Configuration;

namespace Optima.Common.Logic.AiAgent
{
    /// <summary>
    /// Holds the AiHub connection settings and agent ids with their defaults.
    /// </summary>
    public sealed class AgentOptions
    {
        /// <summary>
        /// Base URL of the AiHub backend.
        /// </summary>
        public string BaseUrl { get; set; }

        /// <summary>
        /// Derived API URL, "{BaseUrl}/api/".
        /// </summary>
        public string AuthBaseUrl => (BaseUrl.EndsWith("/") ? BaseUrl : BaseUrl + "/") + "api/";

        /// <summary>
        /// Licence key for agent calls.
        /// </summary>
        public string LicenceKey { get; set; }

        /// <summary>
        /// AiHub agent id for schema recommendation.
        /// </summary>
        public string RecommendSchemaAgentId { get; set; }

        /// <summary>
        /// AiHub agent id for termination-date recommendation.
        /// </summary>
        public string RecommendTerminationDataAgentId { get; set; }

        /// <summary>
        /// AiHub agent id for contractor verification.
        /// </summary>
        public string VerifyContractorAgentId { get; set; }

        /// <summary>
        /// AiHub agent id for KSeF document categorization.
        /// </summary>
        public string CategorizeKsefDocumentAgentId { get; set; }

        /// <summary>
        /// AiHub agent id for KSeF invoice qualification.
        /// </summary>
        public string QualifyKsefInvoiceAgentId { get; set; }

        /// <summary>
        /// AiHub agent ids of the HR alert agents (contracts, health checks, tax, ZUS), the payment voice and
        /// settlement agents and the client profile agent (KnownAiAgentExtensions.ResolveId).
        /// </summary>
        public string HrContractAlertsAgentId { get; set; }
        public string HrHealthAlertsAgentId { get; set; }
        public string HrTaxAlertsAgentId { get; set; }
        public string HrZusAlertsAgentId { get; set; }
        public string PaymentVoiceAgentId { get; set; }
        public string PaymentSettlementAgentId { get; set; }
        public string ClientProfileAgentId { get; set; }

        /// <summary>
        /// The AiHub tenant the terms of use are read for (AiAgentsTermsService).
        /// </summary>
        public string TenantSlug { get; set; }

        /// <summary>
        /// Timeout for agent HTTP calls, in seconds; the default is 100.
        /// </summary>
        public int HttpTimeoutSeconds { get; set; }

        /// <summary>
        /// Timeout for authentication calls, in seconds; the default is 30.
        /// </summary>
        public int AuthTimeoutSeconds { get; set; }

        /// <summary>
        /// Batch size for invoice booking.
        /// </summary>
        public int BookInvoiceBatchSize { get; set; }

        private static string ResolveBaseUrl(string configValue)
        {
            // A non-empty "AiHubUrl" app setting wins over the value passed in. Empty or missing
            // falls back, and the setting is read on every construction.
            var fromAppSettings = ConfigurationManager.AppSettings.Get("AiHubUrl");
            if (!string.IsNullOrEmpty(fromAppSettings))
            {
                return fromAppSettings;
            }
            return configValue;
        }

        private static string ResolveLicenceKey()
        {
            return "<LICENCE_KEY>";
        }

        public AgentOptions()
        {
            // Defaults are fixed per instance and every property stays settable, so a caller may
            // override any of them after construction.
            BaseUrl = ResolveBaseUrl("https://aihub.example/");
            LicenceKey = ResolveLicenceKey();
            RecommendSchemaAgentId = "optima-vat-booking-agent";
            RecommendTerminationDataAgentId = "optima-hr-termination-employment";
            VerifyContractorAgentId = "optima-ksef-anti-fraud";
            CategorizeKsefDocumentAgentId = "optima-ksef-document-categorizer";
            QualifyKsefInvoiceAgentId = "optima-ksef-invoice-qualifier";
            // Named as the termination agent is ("optima-" + the agent name its telemetry reports).
            HrContractAlertsAgentId = "optima-hr-contract-alerts";
            HrHealthAlertsAgentId = "optima-hr-health-alerts";
            HrTaxAlertsAgentId = "optima-hr-tax-alerts";
            HrZusAlertsAgentId = "optima-hr-zus-alerts";
            PaymentVoiceAgentId = "optima-payment-voice";
            PaymentSettlementAgentId = "optima-payment-settlement";
            ClientProfileAgentId = "optima-client-profile";
            TenantSlug = "optima";
            HttpTimeoutSeconds = 100;
            AuthTimeoutSeconds = 30;
            BookInvoiceBatchSize = 4;
        }
    }
}
