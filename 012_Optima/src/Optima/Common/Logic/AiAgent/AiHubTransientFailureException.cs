/*
 * Exception that only wraps a message and an inner cause, adding no members of its own.
 */
using System;

namespace Optima.Common.Logic.AiAgent;

public sealed class AiHubTransientFailureException : Exception
{
    public AiHubTransientFailureException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
