/*
 * Exception that carries the id of the agent whose token pool ran out; the id stays null when the
 * parameterless constructor is used.
 */
using System;

namespace Optima.Common.Logic.AiAgent;

public sealed class AiHubTokensExhaustedException : Exception
{
    private readonly string _agentId;
    public string AgentId => _agentId;

    public AiHubTokensExhaustedException()
    {
    }

    public AiHubTokensExhaustedException(string agentId)
    {
        _agentId = agentId;
    }
}
