/*
 * Empty interface for sales parameters; it declares no members at all.
 */
namespace TorvoVel.SalesParameter
{
    public interface ISalesParameter
    {
    }
}
