/*
 * Lets a caller test a provider's query with a filter expression included.
 */
namespace Optima.Common.DataAccess
{
    public interface IFilterableListDataProvider
    {
        void TestQueryWithIncludedFilter(string filterExpression);
    }
}
