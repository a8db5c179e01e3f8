/*
 * Describes a provider to callers: which database it uses, its key fields and summary filter, and
 * how it builds FROM text and sorting.
 */
using System.Collections.Generic;

namespace Optima.Common.DataAccess
{
    public interface IDataProviderInfo
    {
        bool ConfigDB { get; }

        string[] KeyFields { get; }
        SummaryFilter SummaryFilter { get; }

        string GetFrom(IEnumerable<string> fieldNames, bool filtered, string filterExpression);
        string[] GetSorting(string[] sortExpressions);
    }
}
