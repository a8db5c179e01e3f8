/*
 * Exposes extra rows as a DataRowCollection and returns those that match a filter expression as an
 * array.
 */
using System.Data;

namespace Optima.Common.DataAccess
{
    public interface ICustomRowsProvider
    {
        DataRowCollection CustomRows { get; }

        DataRow[] GetFilteredCustomRows(string filterExpression);
    }
}
