using System.Text;
using System.ComponentModel;

namespace Optima.Common.DataAccess.Querying
{
    [Localizable(false)]
    public class Sql2005PagingNumerationStrategy : IPagingNumerationStrategy
    {
        private NullSqlStringParameterValueProvider _sql2005QueryGenerator;

        #region IPagingNumerationStrategy Members

        /// <summary>
        /// Generates a paging select statement.
        /// </summary>
        /// <param name="functionExpression">Numeration condition expression.</param>
        /// <param name="fields">An enumeration of the columns to be retrieved.</param>
        /// <param name="sorting">A column or an enumeration of columns by which the query results should be sorted.</param>
        /// <param name="fromClause">A literal representation of a query's FROM clause (\"the list of tables that the query retrieves records from\" in BNF).</param>
        /// <param name="filter">A query's filter (WHERE clause without "WHERE" keyword).</param>
        /// <param name="startRowIndex">A zero-based starting row number requested by a query caller.</param>
        /// <param name="rowCount">A number of rows to be retrieved.</param>
        /// <param name="keyFields">A set of fields which uniquely identifies a row in query's resultset. Will be ignored in Sql2005 case.</param>
        /// <param name="SelectSupplement">Select statement supplement (as it is literally inserted before artificial part). Example: "Distinct", "Top (1000)".</param>
        public string PageQuery(string functionExpression, string fields, string sorting, string fromClause, string filter, int startRowIndex, int rowCount, string[] keyFields, string SelectSupplement)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT " + fields);
            // The function string goes into the outer SELECT, right after the field list.
            sb.Append(_sql2005QueryGenerator.GetComma(functionExpression));
            sb.Append(" FROM (SELECT ");
            // The supplement is joined to the field list with no separator, so it must carry its
            // own trailing space.
            sb.Append(SelectSupplement + fields);
            // ROW_NUMBER sits in a derived table because its alias cannot be filtered in the WHERE
            // of the same SELECT. The outer WHERE relies on the RowNumber alias.
            sb.Append(", ROW_NUMBER() OVER(ORDER BY ");
            sb.Append(sorting);
            sb.Append(") AS RowNumber FROM ");
            sb.Append(fromClause);
            sb.Append(_sql2005QueryGenerator.GetWhere("WHERE", filter));
            // RowNumber starts at 1 but startRowIndex is zero-based, hence "<" below and "<="
            // above. Example: startRowIndex 20 and rowCount 10 give rows 21 to 30.
            sb.Append(") AS RankedRows WHERE ");
            sb.Append(startRowIndex);
            sb.Append(" < RowNumber AND RowNumber <= ");
            // This int sum can overflow when startRowIndex plus rowCount exceeds int.MaxValue.
            sb.Append(startRowIndex + rowCount);

            return sb.ToString();
        }

        /// <summary>
        /// Generates a numeration select statement.
        /// </summary>
        /// <param name="sorting">A column or an enumeration of columns by which the query results should be sorted.</param>
        /// <param name="fromClause">A literal representation of a query's FROM clause (\"the list of tables that the query retrieves records from\" in BNF).</param>
        /// <param name="filter">A query's filter (WHERE clause without "WHERE" keyword)</param>
        /// <param name="keyFilter">A key filter in form: "key1 = value1 AND key2 = value2"</param>
        /// <param name="keyFields">A set of fields which uniquely identifies a row in query's resultset.</param>
        /// <param name="SelectSupplement">Select statement supplement (as it is literally inserted before artificial part). Example: "Distinct", "Top (1000)".</param>
        public string NumerationQuery(string sorting, string fromClause, string filter, string keyFilter, string[] keyFields, string SelectSupplement)
        {
            StringBuilder sb = new StringBuilder();
                        
            sb.Append("SELECT RowNumber FROM (SELECT ");
            sb.Append(SelectSupplement);
            // Only the key columns are exposed (all columns if no keys are given), so joined tables
            // sharing a column name do not clash, and the key filter can still name the keys.
            sb.Append(keyFields != null && keyFields.Length > 0 ? string.Join(", ", keyFields) + ", " : "*, ");
            sb.Append("ROW_NUMBER() OVER(ORDER BY ");
            sb.Append(sorting);
            sb.Append(") AS RowNumber FROM ");
            sb.Append(fromClause);            
            sb.Append(_sql2005QueryGenerator.GetWhere("WHERE", filter));            
            sb.Append(") AS RankedRows WHERE ");
            // The key filter is applied outside the numbering, so RowNumber counts across the
            // whole filtered set. The result is the matched record's 1-based position.
            sb.Append(keyFilter);

            return sb.ToString();
        }
        #endregion

        public Sql2005PagingNumerationStrategy()
        {
            _sql2005QueryGenerator = new NullSqlStringParameterValueProvider();
        }
    }
}
