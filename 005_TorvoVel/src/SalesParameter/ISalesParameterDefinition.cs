/*
 * Empty interface for sales parameter definitions; it requires no members.
 */
namespace TorvoVel.SalesParameter
{
    public interface ISalesParameterDefinition
    {
    }
}
