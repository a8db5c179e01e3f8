/*
 * Collects the parts of a SELECT through chained calls and renders PostgreSQL text in
 * ExportToString. It produces one of three shapes: a key page that numbers rows with ROW_NUMBER
 * over the sorting expression and keeps a BETWEEN range, an EXISTS probe that returns 1 or 0, or a
 * plain select with optional aggregate, WHERE, GROUP BY and ORDER BY. A Top setting is appended to
 * whichever shape as LIMIT, either as a row count or as a fraction of the filtered COUNT(*). Every
 * setter overwrites its part except AndWhere, which combines, and rendering never resets state.
 */
using Optima.Common.Enums;
using System;
using System.Globalization;
using System.Text;
using Optima.Common.Helpers;
using System.ComponentModel;

namespace Optima.Common.DataAccess.SqlClient.PgSql
{
    [Localizable(false)]
    public class PgSqlQueryBuilder : Optima.Common.DataAccess.Querying.IQueryBuilder
    {
        private string _fieldExpression;
        private string _fromExpression;
        private string _filterExpression;
        private string _sortingExpression;
        private string _groupingExpression;
        private bool _useKeyPage;
        private int _startIndex;
        private int _count;
        private bool _useDistinct;
        /// <summary>
        /// A value of -1 means no limit; the constructor sets it.
        /// </summary>
        private double _top;
        private bool _percent;
        private bool _useAggregatingMode;
        private string _aggregateFunctionExpression;
        private readonly Optima.Common.DataAccess.Querying.NullSqlStringParameterValueProvider _nullHandling = new Optima.Common.DataAccess.Querying.NullSqlStringParameterValueProvider();

        public Optima.Common.DataAccess.Querying.IQueryBuilder Select(string fields)
        {
            _fieldExpression = fields;
            return this;
        }

        public Optima.Common.DataAccess.Querying.IQueryBuilder SelectKeyPage(string fieldsExpression, int startIndex, int count)
        {
            // The key page relies on the sorting expression, because ROW_NUMBER orders by it.
            // startIndex is zero-based, so startIndex 20 with count 10 selects rows 21 to 30.
            _useKeyPage = true;
            _fieldExpression = fieldsExpression;
            _startIndex = startIndex;
            _count = count;
            return this;
        }

        #region Exists
        private bool _useExists;

        public Optima.Common.DataAccess.Querying.IQueryBuilder SelectExists(string keyField = "")
        {
            _useExists = true;
            // An empty keyField renders as SELECT * inside EXISTS.
            _fieldExpression = keyField;
            return this;
        }
        #endregion

        public Optima.Common.DataAccess.Querying.IQueryBuilder Distinct()
        {
            _useDistinct = true;
            return this;
        }

        public Optima.Common.DataAccess.Querying.IQueryBuilder Distinct(bool useDistinct)
        {
            _useDistinct = useDistinct;
            return this;
        }

        public Optima.Common.DataAccess.Querying.IQueryBuilder Top(double top, bool percent, bool withTies)
        {
            if (withTies)
            {
                // WITH TIES is rejected before any state is changed.
                throw new ArgumentException("WITH TIES is not supported in PostgreSQL");
            }
            _top = top;
            // When percent is true, top is read as a percentage, and only values from 0 up to
            // below 100 take effect.
            _percent = percent;
            return this;
        }

        public Optima.Common.DataAccess.Querying.IQueryBuilder AndAggregateExpression(string functionExpression)
        {
            _aggregateFunctionExpression = functionExpression;
            return this;
        }

        public Optima.Common.DataAccess.Querying.IQueryBuilder From(string fromClause)
        {
            _fromExpression = fromClause;
            return this;
        }

        public Optima.Common.DataAccess.Querying.IQueryBuilder Where(string filter)
        {
            _filterExpression = filter;
            return this;
        }

        public Optima.Common.DataAccess.Querying.IQueryBuilder Where(Optima.Common.DataAccess.Querying.IFilterBuilder filterBuilder)
        {
            // A null builder sets an empty filter, which clears any earlier WHERE text.
            return Where(filterBuilder?.ToString() ?? String.Empty);
        }

        public Optima.Common.DataAccess.Querying.IQueryBuilder AndWhere(string filter)
        {
            if (!String.IsNullOrEmpty(filter))
            {
                // An empty filter is ignored. Otherwise filters nest: "a=1" followed by "b=2"
                // gives "(a=1) AND (b=2)".
                _filterExpression = String.IsNullOrEmpty(_filterExpression) ? filter : "(" + _filterExpression + ") AND (" + filter + ")";
            }
            return this;
        }

        public Optima.Common.DataAccess.Querying.IQueryBuilder AndWhere(Optima.Common.DataAccess.Querying.IFilterBuilder filterBuilder)
        {
            return AndWhere(filterBuilder?.ToString() ?? String.Empty);
        }

        public Optima.Common.DataAccess.Querying.IQueryBuilder OrderBy(string sorting)
        {
            _sortingExpression = sorting;
            return this;
        }

        public Optima.Common.DataAccess.Querying.IQueryBuilder GroupBy(string grouping)
        {
            _groupingExpression = grouping;
            return this;
        }
        public string ToStringWithParenthesis()
        {
            return ExportToString("(", ")");
        }

        public override string ToString()
        {
            return ExportToString(String.Empty, String.Empty);
        }

        private string ExportToString(string prefix, string postfix)
        {
            // The two modes conflict, so the check happens at render time, whichever order the
            // calls came in.
            if (_useKeyPage && _useExists)
            {
                throw new InvalidOperationException("Cannot use KeyPage and Exists simultanously.");
            }

            var afterSelect = GetAfterSelect();

            var q = new StringBuilder();
            q.Append(prefix);
            if (_useKeyPage)
            {
                // The filter sits inside the subquery, so the row numbers count only the filtered
                // rows, and the page is taken from those.
                q.Append("SELECT " + afterSelect).Append(_fieldExpression);
                q.AppendLine(" FROM");
                q.AppendLine("(");
                q.Append("\tSELECT " + _fieldExpression);
                q.Append(", ROW_NUMBER() OVER(ORDER BY ");
                q.Append(_sortingExpression).AppendLine(") AS KeyRowNumber FROM ");
                q.Append("\t").Append(_fromExpression);
                q.AppendLine(_nullHandling.GetWhere("WHERE", _filterExpression));
                q.Append(") AS RowNumberTable WHERE RowNumberTable.KeyRowNumber BETWEEN ");
                q.Append(_startIndex + 1).Append(" AND "); q.AppendLine((_startIndex + _count).ToString());
                q.Append("ORDER BY RowNumberTable.KeyRowNumber");
            }
            else if (_useExists)
            {
                // This shape ignores DISTINCT, grouping, sorting and the aggregate expression.
                q.Append("SELECT CASE WHEN EXISTS (SELECT " + (string.IsNullOrEmpty(_fieldExpression) ? "*" : _fieldExpression));
                q.Append(" FROM ").Append(_fromExpression);
                q.Append(_nullHandling.GetWhere("WHERE", _filterExpression));
                q.Append(") THEN 1 ELSE 0 END");
            }
            else
            {
                q.Append("SELECT " + afterSelect);
                q.Append(_fieldExpression);
                q.Append(_nullHandling.GetComma(_aggregateFunctionExpression));
                q.Append(" FROM ").Append(_fromExpression);
                q.Append(_nullHandling.GetWhere("WHERE", _filterExpression));
                q.Append(_nullHandling.GetWhere("GROUP BY", _groupingExpression));
                q.Append(_nullHandling.GetWhere("ORDER BY", _sortingExpression));
            }
            if (_percent)
            {
                // A percentage outside 0 to below 100 adds no LIMIT at all. For example, 25
                // renders LIMIT(SELECT (COUNT(*) * 0.25)::integer FROM ...).
                if (_top >= 0 && _top < 100)
                {
                    var value = (_top / 100).ToString(CultureInfo.InvariantCulture);
                    // Very small fractions print in exponent form; for example, 0.0001 divided by
                    // 100 gives 1E-06. The n99 format writes fixed digits instead, but uses the
                    // current culture.
                    if (value.Contains("e") || value.Contains("E"))
                    {
                        value = (_top / 100).ToString("n99");
                    }
                    else
                    {
                        value = (_top / 100).ToString(CultureInfo.InvariantCulture);
                    }

                    var externalDecimalSep = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                    // Puts back the dot that PostgreSQL needs when the n99 format used a comma or
                    // another culture separator.
                    if (externalDecimalSep != ".")
                    {
                        value = value.Replace(externalDecimalSep, ".");
                    }

                    // The row count comes from a subquery over the FROM clause with the same
                    // WHERE filter, so the percentage is taken of the filtered rows.
                    q.Append(" LIMIT(SELECT (COUNT(*) *  "); q.Append(value); q.Append(")::integer FROM ");
                    q.Append(_fromExpression);
                    q.Append(_nullHandling.GetWhere("WHERE", _filterExpression));
                    q.Append(")");
                }
            }
            else
            {
                // A row count is truncated, so 10.7 gives LIMIT 10. The default of -1 adds no
                // LIMIT, while 0 gives LIMIT 0.
                var topInteger = (int)_top;
                if (_top >= 0)
                {
                    q.Append(" LIMIT " + topInteger.ToString());
                }
            }
            q.Append(postfix);
            return q.ToString();
        }

        private string GetAfterSelect()
        {
            var afterSelect = new StringBuilder();
            if (_useDistinct)
            {
                afterSelect.Append("DISTINCT ");
            }
            // Returns an empty string when DISTINCT is off, so the SELECT keyword is followed
            // directly by the fields.
            if (afterSelect.ToString().Trim().Length == 0)
            {
                return String.Empty;
            }
            return afterSelect.ToString();
        }

        public PgSqlQueryBuilder()
        {
            // Clause texts start empty and top starts at -1, so a fresh builder renders without
            // WHERE, GROUP BY, ORDER BY or LIMIT.
            _fieldExpression = String.Empty;
            _fromExpression = String.Empty;
            _filterExpression = String.Empty;
            _sortingExpression = String.Empty;
            _groupingExpression = String.Empty;
            _top = -1;
            _aggregateFunctionExpression = String.Empty;
        }
    }
}
