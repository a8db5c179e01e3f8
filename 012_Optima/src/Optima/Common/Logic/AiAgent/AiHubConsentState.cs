using Newtonsoft.Json;

namespace Optima.Common.Logic.AiAgent
{
    /// <summary>
    /// Stan zgody na warunki korzystania z agentów AI, zwracany przez Hub.
    /// </summary>
#pragma warning disable CA1812 // tworzone przy deserializacji JSON
    public sealed class AiHubConsentState
    {
        /// <summary>Czy zgoda została przyjęta.</summary>
        [JsonProperty("accepted")] public System.Boolean Accepted { get; set; }
        /// <summary>Pole <c>reason</c> z odpowiedzi Huba.</summary>
        [JsonProperty("reason")] public System.String Reason { get; set; }
        /// <summary>Warunki, których dotyczy zgoda.</summary>
        [JsonProperty("consent")] internal AiAgentsTerms Consent { get; set; }
    }
#pragma warning restore CA1812
}
