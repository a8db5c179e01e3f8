/*
 * Holds one option of a sales parameter definition: a local Id, the foreign id that FindOption and
 * FindOptions match on, and its value.
 */
namespace TorvoVel.SalesParameter;

public class SaleParameterDefinitionOption : ISaleParameterDefinitionOption
{
    public int Id { get; set; }
    public string ForeignId { get; set; }
    public string Value { get; set; }
}
