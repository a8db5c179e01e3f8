using System.Collections.Generic;
using Optima.Common.DataAccess;

namespace GridControl2
{
    /// <summary>
    /// The query state of one server-mode grid, shared by its ServerModeGridDataAdapter and the adapter's
    /// ServerModeRowSource: the WHERE text of the grid's filter, the ORDER BY of its sorting and grouping,
    /// the grouping's GROUP BY/inner sorting, the group and total summaries, and the column a typed text
    /// is looked up in when the grid is not sorted.
    /// </summary>
    public class ServerSQL
    {
        public ServerSQL()
        {
            FilterExpression = string.Empty;
            SortFields = new string[0];
            CurrentColumns = new string[0];
            GroupByClause = new string[0];
            InnerSortClause = new string[0];
            InnerSorting = new string[0];
            SummaryExpressions = new List<SummaryExpression>();
            GroupSummaryExpressions = new List<SummaryExpression>();
        }

        /// <summary>WHERE clause of the grid's filter (empty: no filter).</summary>
        public string FilterExpression { get; set; }

        /// <summary>ORDER BY expressions of the rows (grouped columns first).</summary>
        public string[] SortFields { get; set; }

        /// <summary>Names of the sorted columns.</summary>
        public string[] CurrentColumns { get; set; }

        /// <summary>Column a value is looked up in when the rows are not sorted (a lookup's display member).</summary>
        public string CurrentColumn { get; set; }

        /// <summary>GROUP BY expressions of the grouped columns.</summary>
        public string[] GroupByClause { get; set; }

        /// <summary>Sort expressions of the rows inside the groups.</summary>
        public string[] InnerSortClause { get; set; }

        /// <summary>Field names of the sorting inside the groups.</summary>
        public string[] InnerSorting { get; set; }

        /// <summary>Summaries computed per group.</summary>
        public IList<SummaryExpression> SummaryExpressions { get; set; }

        /// <summary>Summaries computed over all rows of the filter (the grid's footer).</summary>
        public IList<SummaryExpression> GroupSummaryExpressions { get; private set; }

        public void UpdateSummaryExpressions(IList<SummaryExpression> expressions)
        {
            GroupSummaryExpressions = expressions ?? new List<SummaryExpression>();
        }
    }
}
