/*
 * Holds one sales parameter option. It carries its foreign id and value, plus an optional link to
 * a definition through SalesDefinitionId and free-form Metadata text.
 */
namespace TorvoVel.SalesParameter;

public class SalesParameterOption : ISalesParameterOption
{
    public int Id { get; set; }
    public string ForeignId { get; set; }
    public string Value { get; set; }
    public int? SalesDefinitionId { get; set; }
    public string Metadata { get; set; }
}
