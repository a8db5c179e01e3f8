/*
 * Appends an AND equality check of one field against a value to an existing filter expression,
 * using the shared context's query builder, and returns the result as a string.
 */
using Optima.Common.DataAccess.Querying;
using Optima.Common.Logic;

namespace Optima.Common.View.WinForms.GridSupport {

    public static class GridFilterExpressionHelper {
        public static string AddValueEqualityCheck(string filterExpression, string fieldName, object value) {
            return OptimaContext.Instance.Data.Where
                .Condition(filterExpression)
                .And
                .Equals(fieldName, value)
                .ToString();
        }
    }
}
