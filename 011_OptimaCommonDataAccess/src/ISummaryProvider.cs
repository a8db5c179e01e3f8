/*
 * Computes summaries over a filtered list. GetSummary overloads take one or many SummaryExpression
 * objects and return a single value or an object list. They can optionally be restricted to keys
 * through forKeys. The GetCustom...Expression methods build expressions for a named field,
 * GetCountExpression builds one without a field, and AllowRowSummary answers per row.
 */
using System.Collections.Generic;
using System.Data;
using SystemGenericList = System.Collections.Generic.IList<object>;

namespace Optima.Common.DataAccess
{
    public interface ISummaryProvider
    {
        bool HasCustomSummaries { get; }
        SummaryFilter SummaryFilter { get; }

        bool AllowRowSummary(DataRow row);

        SystemGenericList GetSummary(IList<SummaryExpression> summaryExpressions, string filterExpression);

        SystemGenericList GetSummary(IList<SummaryExpression> summaryExpressions, string filterExpression,
            object[] keys, bool forKeys);

        object GetSummary(SummaryExpression summaryExpression, string filterExpression);

        object GetSummary(SummaryExpression summaryExpression, string filterExpression, object[] keys, bool forKeys);

        SummaryExpression GetCustomSummaryExpression(string fieldName, bool ignoreNulls);

        SummaryExpression GetCustomSumExpression(string fieldName);

        SummaryExpression GetCustomMinExpression(string fieldName);

        SummaryExpression GetCustomMaxExpression(string fieldName);

        SummaryExpression GetCustomCountExpression(string fieldName);

        SummaryExpression GetCustomCountForAvgExpression(string fieldName);

        SummaryExpression GetCountExpression();
    }
}
