/*
 * Maps one content_links entry of the terms JSON: the macro that appears in Content, the label
 * shown in its place, and the link's target.
 */
using Newtonsoft.Json;

namespace Optima.Common.Logic.AiAgent

{
    internal sealed class AiAgentsTermsLink
    {
        /// <summary>Makro występujące w <see cref="Optima.Common.Logic.AiAgent.AiAgentsTerms.Content"/>.</summary>
        [JsonProperty("macro")]

        public string Macro { get; set; }

        /// <summary>Etykieta widoczna klientowi w miejscu wystąpienia makra.</summary>
        [JsonProperty("text")]

        public string Text { get; set; }

        /// <summary>URL, do którego prowadzi link.</summary>
        [JsonProperty("url")]

        public string Url { get; set; }
    }
}
