/*
 * Immutable outcome of an agent call. Success wraps a response, while Failed and
 * BackendUnavailable are shared instances whose Response is null. The private constructor limits
 * results to these three kinds.
 */
namespace Optima.Common.Logic.AiAgent.Operations;

public sealed class AgentCallResult<T> where T : class
{
    private readonly AgentCallOutcome _outcome;

    private readonly T _response;

    public static readonly AgentCallResult<T> Failed = new AgentCallResult<T>(AgentCallOutcome.Failed, null);

    public static readonly AgentCallResult<T> BackendUnavailable = new AgentCallResult<T>(AgentCallOutcome.BackendUnavailable, null);

    private AgentCallResult(AgentCallOutcome outcome, T response)
    {
        _outcome = outcome;
        _response = response;
    }

    public AgentCallOutcome Outcome => _outcome;

    public T Response => _response;

    public static AgentCallResult<T> Success(T response)
    {
        return new AgentCallResult<T>(AgentCallOutcome.Success, response);
    }
}
