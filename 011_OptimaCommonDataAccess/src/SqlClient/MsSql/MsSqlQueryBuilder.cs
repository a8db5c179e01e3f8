/*
 * Collects the parts of a SELECT through chained setters, each of which stores a string or flag
 * and returns the same builder. Nothing is rendered until ToString, so the order of calls does not
 * matter. Three shapes come out: a ROW_NUMBER page wrapped in a derived table after SelectKeyPage,
 * a CASE WHEN EXISTS test giving 1 or 0 after SelectExists, and a plain SELECT otherwise. Setters
 * overwrite earlier values except AndWhere, which combines filters. DISTINCT and TOP text comes
 * from GetTopClause, and optional clauses pass through the null-handling provider.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using Optima.Common.DataAccess.Querying;

namespace Optima.Common.DataAccess.SqlClient.MsSql
{
    [System.ComponentModel.Localizable(false)]
    public class MsSqlQueryBuilder : IQueryBuilder
    {
        private string _fields;
        private string _fromClause;
        private string _filterCondition;
        private string _sorting;
        private string _grouping;
        private bool _keyed;
        private int _keyedIndex;
        private int _keyedCount;
        private bool _useDistinct;
        private double _top;
        private bool _topPercent;
        private bool _topWithTies;
        private string _functionExpression;
        private NullSqlStringParameterValueProvider _nullHandling;
        private bool _exists;

        public MsSqlQueryBuilder()
        {
            _fields = string.Empty;
            _fromClause = string.Empty;
            _filterCondition = string.Empty;
            _sorting = string.Empty;
            _grouping = string.Empty;
            // -1 stands for no TOP; any negative count suppresses the clause in GetTopClause.
            _top = -1;
            _functionExpression = string.Empty;
            _nullHandling = new NullSqlStringParameterValueProvider();
        }

        public IQueryBuilder Select(string fields)
        {
            _fields = fields;
            return this;
        }

        /// <summary>
        /// startIndex is zero-based, so index 20 with count 10 selects rows 21 through 30. The
        /// value from OrderBy becomes the OVER ordering, so sorting has to be set for this shape.
        /// </summary>
        public IQueryBuilder SelectKeyPage(string fieldsExpression, int startIndex, int count)
        {
            _keyed = true;
            _fields = fieldsExpression;
            _keyedIndex = startIndex;
            _keyedCount = count;
            return this;
        }

        /// <summary>
        /// An empty keyField makes the inner select use *.
        /// </summary>
        public IQueryBuilder SelectExists(string keyField = "")
        {
            _exists = true;
            _fields = keyField;
            return this;
        }

        public IQueryBuilder Distinct()
        {
            _useDistinct = true;
            return this;
        }

        public IQueryBuilder Distinct(bool useDistinct)
        {
            _useDistinct = useDistinct;
            return this;
        }

        public IQueryBuilder Top(double top, bool percent, bool withTies)
        {
            _top = top;
            _topPercent = percent;
            _topWithTies = withTies;
            return this;
        }

        public IQueryBuilder AndAggregateExpression(string functionExpression)
        {
            _functionExpression = functionExpression;
            return this;
        }

        public IQueryBuilder From(string fromClause)
        {
            _fromClause = fromClause;
            return this;
        }

        public IQueryBuilder Where(string filter)
        {
            _filterCondition = filter;
            return this;
        }

        public IQueryBuilder Where(IFilterBuilder filterBuilder)
        {
            return Where(filterBuilder?.ToString() ?? string.Empty);
        }

        /// <summary>
        /// Each non-empty filter is joined with AND and both sides are parenthesised; for example,
        /// a=1 followed by b=2 gives (a=1) AND (b=2). Empty input leaves the condition as it was.
        /// </summary>
        public IQueryBuilder AndWhere(string filter)
        {
            if (!string.IsNullOrEmpty(filter))
            {
                if (string.IsNullOrEmpty(_filterCondition))
                {
                    _filterCondition = filter;
                }
                else
                {
                   _filterCondition = "(" + _filterCondition + ") AND (" + filter + ")";
                }
            }
            return this;
        }

        public IQueryBuilder AndWhere(IFilterBuilder filterBuilder) => AndWhere(filterBuilder?.ToString() ?? string.Empty);

        public IQueryBuilder OrderBy(string sorting)
        {
            _sorting = sorting;
            return this;
        }

        public IQueryBuilder GroupBy(string grouping)
        {
            _grouping = grouping;
            return this;
        }

        /// <summary>
        /// Wraps the whole statement in parentheses so it can be embedded as a subquery.
        /// </summary>
        public string ToStringWithParenthesis()
        {
            return ToString(@"(", ")");
        }

        public override string ToString()
        {
            return ToString(string.Empty, string.Empty);
        }
        
        private string ToString(string openParenthesis, string closeParenthesis)
        {
            // Key paging and Exists build incompatible statements, so having both flags set is
            // rejected when the text is rendered, not when the flags are set.
            if (_keyed && _exists)
            {
                throw new InvalidOperationException("Cannot use KeyPage and Exists simultanously.");
            }

            var sb = new StringBuilder();
            sb.Append(openParenthesis);

            var topClause = GetTopClause();

            if (_keyed)
            {
                // SELECT [fields] FROM [] WHERE []
                // SELECT id, auths FROM 
                // (
                //      SELECT id, auths, ROW_NUMBER() OVER(ORDER BY _sorting) AS [KeyRowNumber] FROM Authors WHERE auth <> '(différent de)'
                // ) AS [RowNumberTable] WHERE [RowNumberTable].[KeyRowNumber] BETWEEN 1 AND 10
                // ORDER BY [RowNumberTable].[KeyRowNumber]

                sb.Append("SELECT ");
                // In the keyed shape, DISTINCT and TOP apply to the outer select over the numbered
                // rows, not inside the derived table.
                sb.Append(topClause);
                sb.Append(_fields);
                sb.AppendLine(" FROM");
                sb.AppendLine("(");
                sb.Append("\tSELECT ");
                sb.Append(_fields);
                sb.Append(", ROW_NUMBER() OVER(ORDER BY ");
                sb.Append(_sorting);
                sb.AppendLine(") AS [KeyRowNumber] FROM ");
                sb.Append("\t");
                sb.Append(_fromClause);
                sb.AppendLine(_nullHandling.GetWhere("WHERE", _filterCondition));
                sb.Append(") AS [RowNumberTable] WHERE [RowNumberTable].[KeyRowNumber] BETWEEN ");
                // ROW_NUMBER starts at 1 and BETWEEN is inclusive, hence the +1 on the zero-based
                // start.
                sb.Append(_keyedIndex + 1);
                sb.Append(" AND ");
                sb.AppendLine((_keyedIndex + _keyedCount).ToString());
                sb.Append("ORDER BY [RowNumberTable].[KeyRowNumber]");
            }
            else if (_exists)
            {
                sb.Append("SELECT CASE WHEN EXISTS (SELECT ");
                sb.Append(String.IsNullOrEmpty(_fields) ? "*" : _fields);
                sb.Append(" FROM ");
                sb.Append(_fromClause);
                sb.Append(_nullHandling.GetWhere("WHERE", _filterCondition));
                sb.Append(") THEN 1 ELSE 0 END");
            }
            else
            {
                // SELECT [fields] FROM [] WHERE []
                sb.Append("SELECT ");
                sb.Append(topClause);
                sb.Append(_fields);
                // The aggregate expression follows the field list, and GetComma supplies the
                // separator.
                sb.Append(_nullHandling.GetComma(_functionExpression));
                sb.Append(" FROM ").Append(_fromClause);
                sb.Append(_nullHandling.GetWhere("WHERE", _filterCondition));
                sb.Append(_nullHandling.GetWhere("GROUP BY", _grouping));
                sb.Append(_nullHandling.GetWhere("ORDER BY", _sorting));
            }
            
            sb.Append(closeParenthesis);
            return sb.ToString();
        }

        /// <summary>
        /// Builds the text between SELECT and the fields. Percent mode accepts 0 up to but not
        /// including 100, so 12.5 gives TOP 12.5 PERCENT and 100 gives no TOP. Count mode truncates
        /// to an int, so 7.9 gives TOP 7. WITH TIES is added only when a TOP was written. The
        /// result is empty or ends in a space.
        /// </summary>
        private string GetTopClause()
        {
            var sb = new StringBuilder();
            if (_useDistinct)
            {
                sb.Append(@"DISTINCT ");
            }
            
            var usedTop = false;
            if (_topPercent)
            {
                if (_top >= 0 && _top < 100)
                {
                    usedTop = true;
                    var str = _top.ToString();
                    // An exponent form such as 1E-05 is rewritten in n99 fixed-point format, so
                    // the literal contains no exponent.
                    if (str.Contains("e") || str.Contains("E"))
                    {
                        str = _top.ToString("n99");
                    }
                    else
                    {
                        str = _top.ToString();
                    }
                    // The current culture may format 12.5 as 12,5; its decimal separator is
                    // swapped for a dot to give 12.5.
                    if (Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator != ".")
                    {
                        str = str.Replace(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".");
                    }
                    sb.Append(@"TOP " + str + @" PERCENT ");
                }
            }
            else
            {
                var intTop = (int)_top;
                if (_top >= 0)
                {
                    usedTop = true;
                    sb.Append(@"TOP " + intTop.ToString() + @" ");
                }
            }
            if (usedTop && _topWithTies)
            {
                sb.Append(@"WITH TIES ");
            }
            return sb.ToString().Trim().Length == 0 ? string.Empty : sb.ToString();
        }
    }
}
