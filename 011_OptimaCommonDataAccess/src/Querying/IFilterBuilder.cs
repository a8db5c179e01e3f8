/*
 * Each property returns an IFilterCondition, so conditions chain with And or Or.
 */
namespace Optima.Common.DataAccess.Querying
{
    public interface IFilterBuilder
    {
        IFilterCondition And { get; }
        IFilterCondition Or { get; }
    }
}
