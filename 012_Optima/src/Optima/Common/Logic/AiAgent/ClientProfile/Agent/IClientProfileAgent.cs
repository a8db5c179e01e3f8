/*
 * Declares the call statuses and the asynchronous contract for evaluating a client-profile request
 * into a ClientProfileAgentResult.
 */
using System.Threading;
using System.Threading.Tasks;
using Optima.Common.Logic.AiAgent;

namespace Optima.Common.Logic.AiAgent.ClientProfile.Agent
{
  public enum AgentCallStatus
  {
    Ok,
    TokensExhausted,
    ConsentRequired,
    Unavailable,
  }

  public interface IClientProfileAgent
  {
    Task<ClientProfileAgentResult> EvaluateAsync(ClientProfileAgentRequest request, CancellationToken cancellationToken);
  }
}
