/*
 * Outcome of one client-profile agent call.
 */
using System.Collections.Generic;

namespace Optima.Common.Logic.AiAgent.ClientProfile.Agent
{
  public class ClientProfileAgentResult
  {
    public AgentCallStatus Status { get; set; }

    public string Summary { get; set; }

    public IList<string> AlertCodes { get; set; } = new List<string>();

    public string RequestId { get; set; }

    public string Error { get; set; }

    public int? ContractVersion { get; set; }

    /// <summary>
    /// Failed sets only Status, so the other fields stay null, except AlertCodes, which starts as
    /// an empty list.
    /// </summary>
    public static ClientProfileAgentResult Failed(AgentCallStatus status) => new ClientProfileAgentResult { Status = status };
  }
}
