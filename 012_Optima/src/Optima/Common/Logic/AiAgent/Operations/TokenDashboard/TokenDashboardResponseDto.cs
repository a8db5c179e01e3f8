/*
 * Models the token dashboard response read from JSON. It holds an enforcement string, per-agent
 * free limits, free limits shared per product, wallet grants with validity windows and per-agent
 * usage, estimated remaining calls and the time the data was retrieved. Every count and date is
 * nullable, so a key missing from the JSON stays null instead of becoming zero.
 */
using System;
using System.Collections.Generic;

namespace Optima.Common.Logic.AiAgent.Operations.TokenDashboard
{
    internal sealed class TokenDashboardResponseDto
    {
        [Newtonsoft.Json.JsonProperty("enforcement")]
        public string Enforcement { get; set; }

        [Newtonsoft.Json.JsonProperty("free")]
        public List<TokenDashboardFreeAgentDto> Free { get; set; }

        [Newtonsoft.Json.JsonProperty("free_shared")]
        public List<TokenDashboardFreeSharedDto> FreeShared { get; set; }

        [Newtonsoft.Json.JsonProperty("wallet")]
        public List<TokenDashboardWalletDto> Wallet { get; set; }

        /// <summary>
        /// The snapshot store uses this as the freshness stamp, so a response without it is never
        /// skipped as stale.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("retrieved_at")]
        public DateTimeOffset? RetrievedAt { get; set; }

        [Newtonsoft.Json.JsonProperty("calls_estimate")]
        public List<TokenDashboardCallsEstimateDto> CallsEstimate { get; set; }
    }

    /// <summary>
    /// One estimate per agent and product of how many calls remain. Basis is kept as received.
    /// </summary>
    internal sealed class TokenDashboardCallsEstimateDto
    {
        [Newtonsoft.Json.JsonProperty("agent_id")]
        public string AgentId { get; set; }

        [Newtonsoft.Json.JsonProperty("product")]
        public string Product { get; set; }

        [Newtonsoft.Json.JsonProperty("remaining_calls")]
        public long? RemainingCalls { get; set; }

        [Newtonsoft.Json.JsonProperty("basis")]
        public string Basis { get; set; }
    }

    internal sealed class TokenDashboardFreeAgentDto
    {
        [Newtonsoft.Json.JsonProperty("agent_id")]
        public string AgentId { get; set; }

        [Newtonsoft.Json.JsonProperty("product")]
        public string Product { get; set; }

        [Newtonsoft.Json.JsonProperty("limit")]
        public long? Limit { get; set; }

        [Newtonsoft.Json.JsonProperty("used")]
        public long? Used { get; set; }

        [Newtonsoft.Json.JsonProperty("remaining")]
        public long? Remaining { get; set; }
    }

    /// <summary>
    /// Free limits shared by a whole product. Unlike the per-agent free entries, these carry no
    /// agent id.
    /// </summary>
    internal sealed class TokenDashboardFreeSharedDto
    {
        [Newtonsoft.Json.JsonProperty("product")]
        public string Product { get; set; }

        [Newtonsoft.Json.JsonProperty("limit")]
        public long? Limit { get; set; }

        [Newtonsoft.Json.JsonProperty("used")]
        public long? Used { get; set; }

        [Newtonsoft.Json.JsonProperty("remaining")]
        public long? Remaining { get; set; }
    }

    internal sealed class TokenDashboardWalletDto
    {
        [Newtonsoft.Json.JsonProperty("grant_id")]
        public string GrantId { get; set; }

        [Newtonsoft.Json.JsonProperty("product")]
        public string Product { get; set; }

        [Newtonsoft.Json.JsonProperty("kind")]
        public string Kind { get; set; }

        [Newtonsoft.Json.JsonProperty("tokens")]
        public long? Tokens { get; set; }

        [Newtonsoft.Json.JsonProperty("used")]
        public long? Used { get; set; }

        [Newtonsoft.Json.JsonProperty("remaining")]
        public long? Remaining { get; set; }

        [Newtonsoft.Json.JsonProperty("valid_from")]
        public DateTimeOffset? ValidFrom { get; set; }

        [Newtonsoft.Json.JsonProperty("valid_to")]
        public DateTimeOffset? ValidTo { get; set; }

        /// <summary>
        /// This field is not nullable, so a missing in_force_now key leaves it false.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("in_force_now")]
        public bool InForceNow { get; set; }

        /// <summary>
        /// Per-agent breakdown of this grant's use. Its entries carry no product or grant id of
        /// their own, so they belong to the enclosing grant.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("by_agent")]
        public List<TokenDashboardWalletAgentDto> ByAgent { get; set; }
    }

    internal sealed class TokenDashboardWalletAgentDto
    {
        [Newtonsoft.Json.JsonProperty("agent_id")]
        public string AgentId { get; set; }

        [Newtonsoft.Json.JsonProperty("used")]
        public long? Used { get; set; }
    }
}
