/*
 * Empty interface for sales parameter options; it requires no members.
 */
namespace TorvoVel.SalesParameter
{
    public interface ISalesParameterOption
    {
    }
}
