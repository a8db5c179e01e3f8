/*
 * Exception with only a message constructor and a message-plus-cause constructor; it is not
 * sealed, so other types can derive from it.
 */
using System;

namespace Optima.Common.Logic.AiAgent.Operations;

public class AgentPrecheckUnavailableException : Exception
{
    public AgentPrecheckUnavailableException(string message) : base(message) { }

    public AgentPrecheckUnavailableException(string message, Exception innerException)
        : base(message, innerException) { }
}
