/*
 * Contract exposing one read-write string property, ForeignId, and nothing else.
 */
namespace TorvoVel.SalesParameter
{
    public interface ISaleParameterDefinitionOption
    {
        string ForeignId { get; set; }
    }
}
