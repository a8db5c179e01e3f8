/*
 * Describes one sales parameter from an integration: its foreign id, type, flags and a list of
 * options. The two lookup methods search Options by foreign id. They call LINQ directly on
 * Options, so Options must be set before use, because LINQ throws ArgumentNullException on a null
 * source.
 */
using System.Collections.Generic;
using System.Linq;

namespace TorvoVel.SalesParameter;

public class SaleParameterDefinition : ISalesParameterDefinition
{
    public int Id { get; set; }
    public string ForeignId { get; set; }
    public int IntegrationId { get; set; }
    public bool IsArchived { get; set; }
    public bool IsRequired { get; set; }
    public string Type { get; set; }
    public string Name { get; set; }
    public List<ISaleParameterDefinitionOption> Options { get; set; }

    public ISaleParameterDefinitionOption FindOption(string foreignId)
    {
        // Returns the first option whose ForeignId equals the given id, or null if none does.
        // Among duplicates, the earlier one in the list wins.
        return Options.FirstOrDefault(x => x.ForeignId == foreignId);
    }

    public IEnumerable<ISaleParameterDefinitionOption> FindOptions(IEnumerable<string> foreignIds)
    {
        // Deferred LINQ: nothing runs until the result is enumerated, and foreignIds is scanned
        // once per option. Results keep Options' order. Repeated ids in foreignIds do not repeat
        // options, and an empty foreignIds gives an empty result.
        return Options.Where(x => foreignIds.Contains(x.ForeignId));
    }
}
