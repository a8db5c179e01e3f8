/*
 * Generates a T-SQL paging script that finds a page by its sort-key values, not by row numbers.
 * The script creates an empty work table with the sort columns and reads their types from
 * information_schema. From those types it declares one variable per sort column. Inside EXECUTE it
 * reads the first row of the page into those variables and returns rowCount rows that sort at or
 * after that row. Numbering queries go unchanged to Sql2005PagingNumerationStrategy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Querying
{
    [Localizable(false)]
    public class RowCountPagingNumerationStrategy : IPagingNumerationStrategy
    {
        #region private fields

        private readonly Sql2005PagingNumerationStrategy _sql2005PagingNumerationStrategy;
        private readonly NullSqlStringParameterValueProvider _nullSqlStringParameterValueProvider;
        
        #endregion private fields

        public RowCountPagingNumerationStrategy()
        {
            _sql2005PagingNumerationStrategy = new Sql2005PagingNumerationStrategy();
            _nullSqlStringParameterValueProvider = new NullSqlStringParameterValueProvider();
        }

        #region Methods (public)

        /// <summary>
        /// Apostrophes are doubled in the values that go into the EXECUTE('...') string literal;
        /// the raw fromClause and filter feed the work-table statement, which runs outside that
        /// literal.
        /// </summary>
        public string PageQuery(string functionExpression, string fields, string sorting, string fromClause, string filter, int startRowIndex, int rowCount, string[] keyFields, string selectSupplement)
        {
            functionExpression = _nullSqlStringParameterValueProvider.DoubleApostrophe(functionExpression);
            fields = _nullSqlStringParameterValueProvider.DoubleApostrophe(fields);
            sorting = _nullSqlStringParameterValueProvider.DoubleApostrophe(sorting);
            string encodedFromClause = _nullSqlStringParameterValueProvider.DoubleApostrophe(fromClause);
            string encodedFilter = _nullSqlStringParameterValueProvider.DoubleApostrophe(filter);
            selectSupplement = _nullSqlStringParameterValueProvider.DoubleApostrophe(selectSupplement);
            StringBuilder tempTableFields = new StringBuilder();
            StringBuilder compareFields = new StringBuilder();
            StringBuilder filterFields = new StringBuilder();
            string sortPart;
            string fieldName;
            string orderCompare;
            // The text is split on every comma, so each part must be a single column with an
            // optional ASC or DESC suffix, because each part becomes a variable and a column of
            // the work table.
            string[] columnsToSort = sorting.Split(new[] { ',' });
            int numberOfFields;
            numberOfFields = columnsToSort.Length - 1;
            int field;
            for (field = 0; field <= numberOfFields; field++)
            {
                sortPart = columnsToSort[field];
                // Only a part that ends exactly in " DESC" compares with ">"; every other part,
                // marked ASC or unmarked, uses "<".
                orderCompare = sortPart.EndsWith(" DESC") ? ">" : "<";
                fieldName = GetFieldName(sortPart);
                // Named after the column alone, as the DECLARE from the work table names it: k.Knt_Kod into @Knt_Kod.
                string variableName = "@" + fieldName.Substring(fieldName.LastIndexOf('.') + 1);
                compareFields.Append(variableName + " = " + fieldName + ",");
                tempTableFields.Append(fieldName + ",");
                // For the sort "a, b DESC" the loop builds "(@a<a OR (@a = a AND (@b>=b)))".
                // Earlier columns either compare strictly or tie, and the last column compares
                // inclusively so the row held in the variables is itself in the page. Then 2 *
                // field closing parentheses end the nested ORs.
                if (field == numberOfFields)
                {
                    filterFields.Append("(" + variableName + orderCompare + "=" + fieldName + ")" + new string(')', 2 * field));
                    break;
                }
                else
                {
                    filterFields.Append("(" + variableName + orderCompare + fieldName + " OR (" + variableName + " = " + fieldName + " AND ");
                }
            }
            // Drops the trailing comma that each loop pass leaves.
            compareFields = compareFields.Remove(compareFields.Length - 1, 1);
            tempTableFields = tempTableFields.Remove(tempTableFields.Length - 1, 1);
            StringBuilder script = new StringBuilder();
            // Each query gets a table name of its own, so paging queries on other connections do not
            // create or drop the same table.
            string tempTable = "tempTable" + Guid.NewGuid().ToString("N");
            script.AppendLine("IF OBJECT_ID (N'" + tempTable + "', N'U') IS NOT NULL DROP TABLE " + tempTable);
            // SELECT TOP 0 ... INTO copies only the column definitions, which the
            // information_schema query below reads.
            script.AppendLine("SELECT TOP 0 " + tempTableFields.ToString() + " INTO " + tempTable + " FROM " + fromClause + _nullSqlStringParameterValueProvider.GetWhere(" WHERE ", filter));
            // Builds one DECLARE per column of the work table, named after COLUMN_NAME; varchar,
            // text and ntext become nvarchar, and a length of -1 becomes max.
            script.Append(@"
DECLARE @declareSorting varchar(max) SET @declareSorting=''

SELECT @declareSorting=@declareSorting+'DECLARE @'+COLUMN_NAME+' '+
		CASE 
            WHEN data_type = 'varchar' OR data_type = 'text' OR data_type = 'ntext'
            THEN 'nvarchar' + '(' + CASE character_maximum_length WHEN -1 THEN 'max' ELSE CONVERT(NVARCHAR(16), character_maximum_length) END + ')'

            WHEN data_type = 'char' OR data_type = 'nvarchar' OR data_type = 'binary'
            THEN data_type + '(' + CASE character_maximum_length WHEN -1 THEN 'max' ELSE CONVERT(NVARCHAR(16), character_maximum_length) END + ')'

            WHEN data_type = 'decimal' OR DATA_TYPE = 'numeric'
            THEN 
                data_type +
                CASE numeric_precision
	                WHEN NULL THEN ''
	                ELSE '(' + CONVERT(NVARCHAR(16), numeric_precision) +
		                CASE numeric_scale
			                WHEN null THEN ''
			                ELSE ',' + CONVERT(NVARCHAR(16), numeric_scale)
		                END
	                + ')'
                END
			
            WHEN data_type = 'datetime2' OR data_type = 'datetimeoffset' OR data_type =' time' 
            THEN 'datetime'

            ELSE data_type
        END + ' '
FROM information_schema.columns
WHERE TABLE_NAME =");
            script.AppendLine("'" + tempTable + "'");
            // The work table is needed only for its metadata, so it is dropped before the dynamic
            // batch runs.
            script.AppendLine("IF OBJECT_ID (N'" + tempTable + "', N'U') IS NOT NULL DROP TABLE " + tempTable);
            script.AppendLine("EXECUTE('");
            script.AppendLine("'+@declareSorting+'");
            // The zero-based start index is read as row startRowIndex + 1; the last row read leaves
            // its values in the @ variables.
            script.AppendLine("SET ROWCOUNT " + (startRowIndex + 1).ToString());
            script.AppendLine("SELECT " + compareFields.ToString() + " FROM " + encodedFromClause + (string.IsNullOrEmpty(encodedFilter) ? string.Empty : " WHERE " + encodedFilter) + " ORDER BY " + sorting);
            // Once the first row of the page is in the variables, the limit switches to rowCount
            // for the page query.
            script.AppendLine("SET ROWCOUNT " + rowCount.ToString());
            script.AppendLine();
            script.AppendLine("SELECT " + fields);
            script.AppendLine("FROM " + encodedFromClause);
            script.AppendLine("WHERE " + (string.IsNullOrEmpty(encodedFilter) ? string.Empty : encodedFilter + " AND ") + filterFields.ToString());
            script.AppendLine("ORDER BY " + sorting);
            script.AppendLine();
            script.AppendLine("')");
            // Turns the row limit off again for the connection after the batch.
            script.AppendLine("SET ROWCOUNT 0");
            return script.ToString();
        }

        /// <summary>
        /// Passes every argument unchanged to the SQL Server 2005 strategy.
        /// </summary>
        public string NumerationQuery(string sorting, string fromClause, string filter, string keyFilter, string[] keyFields, string SelectSupplement)
        {
            return _sql2005PagingNumerationStrategy.NumerationQuery(sorting, fromClause, filter, keyFilter, keyFields, SelectSupplement);
        }

        /// <summary>
        /// Strips a trailing " DESC" (5 characters) or " ASC" (4 characters) and trims, so " b
        /// DESC" gives "b".
        /// </summary>
        private string GetFieldName(string sortPart)
        {
            string result = sortPart.EndsWith(" DESC") ? sortPart.Substring(0, sortPart.Length - 5) : sortPart.EndsWith(" ASC") ? sortPart.Substring(0, sortPart.Length - 4) : sortPart;
            return result.Trim();
        }
        #endregion Methods (public)
    }
}
