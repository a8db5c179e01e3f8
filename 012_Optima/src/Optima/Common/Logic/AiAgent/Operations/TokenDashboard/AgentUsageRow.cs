/*
 * One agent's row of token usage: its identity, enabled flag, free pool, paid use, estimated
 * remaining calls and status. The setters are internal, so only this assembly can fill a row.
 */
namespace Optima.Common.Logic.AiAgent.Operations.TokenDashboard
{
    public sealed class AgentUsageRow
    {
        public KnownAiAgent Agent { get; internal set; }
        public string AgentId { get; internal set; }
        public bool Enabled { get; internal set; }
        public PoolUsage Free { get; internal set; }
        public long? PaidUsed { get; internal set; }
        public long? RemainingCalls { get; internal set; }
        public bool RemainingCallsPreliminary { get; internal set; }
        public AgentTokenStatus Status { get; internal set; }

    }
}
