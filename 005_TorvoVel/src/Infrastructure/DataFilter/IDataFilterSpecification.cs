/*
 * IDataFilterSpecification declares no members for implementers to supply.
 */
namespace TorvoVel.Infrastructure.DataFilter
{
    public interface IDataFilterSpecification
    {
    }
}
