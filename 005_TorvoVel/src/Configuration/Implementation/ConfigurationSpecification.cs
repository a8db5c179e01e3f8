/*
 * Plain filter holder: source ids, a search type, and an optional custom id.
 */
using TorvoVel.Enums;

namespace TorvoVel.Configuration.Implementation
{
    public class ConfigurationSpecification
    {
        public int[] SourceIds { get; set; }
        public FilterObjectSearchType SearchType { get; set; }
        public int? CustomId { get; set; }
    }
}
