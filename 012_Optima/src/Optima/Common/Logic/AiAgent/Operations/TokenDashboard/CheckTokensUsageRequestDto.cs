/*
 * Request body for a token usage check, carrying two counts serialized as fz_count and rv_count.
 */
namespace Optima.Common.Logic.AiAgent.Operations.TokenDashboard
{
    internal class CheckTokensUsageRequestDto
    {
        [Newtonsoft.Json.JsonProperty("fz_count")]
        public int FzCount { get; set; }

        [Newtonsoft.Json.JsonProperty("rv_count")]
        public int RvCount { get; set; }
    }

}
