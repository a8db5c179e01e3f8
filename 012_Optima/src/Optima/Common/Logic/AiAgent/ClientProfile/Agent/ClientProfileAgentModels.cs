/*
 * JSON shapes for the client-profile agent: Newtonsoft.Json maps the short names in the payload
 * onto these C# properties.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Optima.Common.Logic.AiAgent.ClientProfile.Agent
{
  public class ClientProfileAgentIdentification
  {
    [JsonProperty("regon")] public bool HasRegon { get; set; }
    [JsonProperty("address")] public bool HasAddress { get; set; }
    [JsonProperty("phone")] public bool HasPhone { get; set; }
    [JsonProperty("email")] public bool HasEmail { get; set; }
  }

  public class ClientProfileAgentResponse
  {
    public const string AgentId = "optima-client-profile";

    /// <summary>
    /// Version is nullable, so a payload without "version" leaves it null rather than 0.
    /// </summary>
    [JsonProperty("version")] public int? Version { get; set; }
    [JsonProperty("summary")] public string Summary { get; set; }
    [JsonProperty("alerts")] public List<string> Alerts { get; set; }
  }
}
