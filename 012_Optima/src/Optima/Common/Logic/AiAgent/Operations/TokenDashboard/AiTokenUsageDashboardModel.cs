/*
 * View model for a dashboard of AI token usage, exposed read-only to consumers because every
 * setter is internal and only code in the same assembly fills it. AiTokenUsageDashboardModel holds
 * the reporting period, aggregate pool usage, the token packages split into subscriptions and
 * one-time packages, and per-agent rows with halted agents listed separately. PoolUsage and
 * TokenPackage carry token counts as long values.
 */
using System;
using System.Collections.Generic;

namespace Optima.Common.Logic.AiAgent.Operations.TokenDashboard
{
    /// <summary>
    /// Model widoku dashboardu wykorzystania tokenów AI.
    /// </summary>
    public sealed class AiTokenUsageDashboardModel
    {
        /// <summary>
        /// HasData lets the view distinguish an empty dashboard from one whose values are all zero.
        /// </summary>
        public bool HasData { get; internal set; }

        /// <summary>
        /// Nullable, so a model can exist without a generation timestamp.
        /// </summary>
        public DateTimeOffset? GeneratedAt { get; internal set; }

        public DateTime PeriodStart { get; internal set; }

        public DateTime PeriodEnd { get; internal set; }

        public PoolUsage FreeAgentsTotal { get; internal set; }

        public int AgentCount { get; internal set; }

        public PoolUsage FreeShared { get; internal set; }

        public PoolUsage PaidShared { get; internal set; }

        public IReadOnlyList<TokenPackage> Subscriptions { get; internal set; }

        public IReadOnlyList<TokenPackage> OneTimePackages { get; internal set; }

        public IReadOnlyList<AgentUsageRow> Agents { get; internal set; }

        public IReadOnlyList<AgentUsageRow> HaltedAgents { get; internal set; }
    }

    /// <summary>
    /// Zbiorcze wykorzystanie puli tokenów.
    /// </summary>
    public sealed class PoolUsage
    {
        /// <summary>
        /// Shared instance with every member at its default: zero counts, zero percent and HasLimit
        /// false.
        /// </summary>
        public static readonly PoolUsage Empty = new PoolUsage();

        public long Used { get; internal set; }

        public long Limit { get; internal set; }

        public long Remaining { get; internal set; }

        /// <summary>
        /// Separates a pool without a limit from one whose Limit is zero.
        /// </summary>
        public bool HasLimit { get; internal set; }

        /// <summary>
        /// Stored as an int, separately from Used and Limit.
        /// </summary>
        public int Percent { get; internal set; }
    }

    public sealed class TokenPackage
    {
        public string GrantId { get; internal set; }

        public TokenPackageKind Kind { get; internal set; }

        public long Tokens { get; internal set; }

        public long Used { get; internal set; }

        public long Remaining { get; internal set; }

        public DateTimeOffset? ValidTo { get; internal set; }

        /// <summary>
        /// Whether the package applies at the current moment, independent of ValidTo being set.
        /// </summary>
        public bool InForceNow { get; internal set; }

        /// <summary>
        /// True, gdy pakiet wygasa z niewykorzystanymi tokenami.
        /// </summary>
        public bool ExpiresWithUnusedTokens { get; internal set; }
    }
}
