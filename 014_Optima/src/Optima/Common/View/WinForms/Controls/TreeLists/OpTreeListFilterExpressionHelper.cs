/*
 * Builds tree list filter strings with the where-condition builder from OptimaContext, either
 * joining two filters with And or testing a column's starting text.
 */
using Optima.Common.DataAccess.Querying;
using Optima.Common.Logic;

namespace Optima.Common.View.WinForms.Controls.TreeLists
{
    public static class OpTreeListFilterExpressionHelper
    {
        public static string ConcatFilters(string filter1, string filter2)
        {
            // Each call starts from OptimaContext.Instance.Data.Where and returns the built
            // condition as text.
            return GetWhereCondition()
                .Condition(filter1).And.Condition(filter2).ToString();
        }

        public static string StartsWithExpression(string column, string value)
        {
            return GetWhereCondition()
                .BeginsWith(column, value).ToString();
        }

        private static IFilterCondition GetWhereCondition()
        {
            return OptimaContext.Instance.Data.Where;
        }
    }
}
