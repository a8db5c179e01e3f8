/*
 * Generates T-SQL paging and row-numbering scripts built from work tables, a cursor and dynamic
 * EXECUTE, with no ranking functions. PageQuery creates an empty work table to learn column types
 * from information_schema and builds variable declarations and column lists from them. It then
 * runs a batch that opens a cursor over the sorted source, skips to the page start, and copies up
 * to rowCount rows into a table variable before selecting them. NumerationQuery copies the sorted
 * rows into a table with an IDENTITY column and returns the row numbers of the rows that match a
 * key filter. SqlEncode doubles apostrophes in any text written inside EXECUTE string literals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Querying
{
    [Localizable(false)]
    public class Sql2000PagingNumerationStrategy : IPagingNumerationStrategy
    {
        #region private fields

        private readonly NullSqlStringParameterValueProvider _nullSqlStringParameterValueProvider;
        #endregion private fields

        public Sql2000PagingNumerationStrategy()
        {
            _nullSqlStringParameterValueProvider = new NullSqlStringParameterValueProvider();
        }

        /// <summary>
        /// Every string argument goes through SqlEncode, which calls Replace, so none of them may
        /// be null; keyFields must not be null either, since its Length is read.
        /// </summary>
        public string PageQuery(string functionExpression, string fields, string sorting, string fromClause, string filter, int startRowIndex, int rowCount, string[] keyFields, string selectSupplement)
        {
            StringBuilder script = new StringBuilder();
            string createMapTableScript = string.Empty;
            string dropTempTableScript = string.Empty;
            string createTempTableScript = string.Empty;
            string columnWherePart = string.Empty;
            string resultSelect = string.Empty;
            string select = string.Empty;
            string joinCondition = string.Empty;
            string myColumn = string.Empty;
            // Each query gets a table name of its own, so paging queries on other connections do not
            // create or drop the same table.
            string tempTable = "tempTable" + Guid.NewGuid().ToString("N");
            string selectFunctionExpression = SqlEncode(functionExpression);
            string selectFields = SqlEncode(fields);
            string selectSorting = SqlEncode(sorting);
            string selectFromClause = SqlEncode(fromClause);
            string selectFilter = SqlEncode(filter);
            string selectSupplementEncoded = SqlEncode(selectSupplement);
            // With key fields, the cursor pages only the key columns and stores them in the table
            // variable under names prefixed with "My", and the final select joins the source back
            // to them. Without key fields, the work table holds the output fields and the function
            // expression, and the page rows come straight from the table variable.
            if (keyFields.Length != 0)
            {
                myColumn = "My";
                createMapTableScript = "DECLARE @joinCondition NVARCHAR(4000) SET @joinCondition = ''";
                // Makes the column query also add one "( temp.MyCol = Col) AND" per key column,
                // for example "( temp.MyId = Id) AND".
                select = @",
    @joinCondition=@joinCondition+'( temp." + myColumn + @"'+column_name+' = '+column_name+') AND'";
                dropTempTableScript = "IF OBJECT_ID (N'" + tempTable + "', N'U') IS NOT NULL DROP TABLE " + tempTable;
                createTempTableScript = "SELECT TOP 0 " + string.Join(",", keyFields) + " INTO " + tempTable + " FROM " + fromClause + _nullSqlStringParameterValueProvider.GetWhere(" WHERE ", filter);
                columnWherePart=GetKeyWhere(keyFields) + " AND (table_name='" + tempTable + "') ";
                // LEN - 3 removes the "AND" left after the last key column.
                joinCondition = "SET @joinCondition = SUBSTRING ( @joinCondition,1,LEN(@joinCondition)-3)";
                string wherePart = (!string.IsNullOrEmpty(selectFilter)) ? " WHERE " + selectFilter : string.Empty;
                // The quotes around @joinCondition close the dynamic string literal and reopen it,
                // so the condition built at run time is spliced into the batch.
                resultSelect = @"SELECT " + selectSupplementEncoded + selectFields + _nullSqlStringParameterValueProvider.GetComma(selectFunctionExpression) + " FROM " + selectFromClause + " JOIN @tb temp ON " + @"'+@joinCondition+N' " + wherePart + " ORDER BY " + selectSorting;
            }
            else
            {
                dropTempTableScript = "IF OBJECT_ID (N'" + tempTable + "', N'U') IS NOT NULL DROP TABLE " + tempTable;
                // This statement runs directly, not inside EXECUTE, so it uses the unencoded
                // fields, function expression, source and filter.
                createTempTableScript = "SELECT TOP 0 " + fields + _nullSqlStringParameterValueProvider.GetComma(functionExpression) + " INTO " + tempTable + " FROM " + fromClause + _nullSqlStringParameterValueProvider.GetWhere(" WHERE ", filter);
                columnWherePart = " (table_name='" + tempTable + "') ";
                resultSelect = "SELECT " + selectSupplementEncoded + "* FROM @tb";
            }
            
            script.AppendLine("DECLARE @functionExpression NVARCHAR(4000) SET @functionExpression='" + selectFunctionExpression + "'");
            script.AppendLine("DECLARE @fields NVARCHAR(4000) SET @fields='" + selectFields + "'");
            script.AppendLine("DECLARE @sorting NVARCHAR(4000) SET @sorting='" + selectSorting + "'");
            script.AppendLine("DECLARE @fromClause NVARCHAR(4000) SET @fromClause='" + selectFromClause + "'");
            script.AppendLine("DECLARE @filter NVARCHAR(4000) SET @filter='" + selectFilter + "'");
            script.AppendLine("DECLARE @startRowIndex INT SET @startRowIndex=" + startRowIndex.ToString());
            script.AppendLine("DECLARE @rowCount INT SET @rowCount=" + rowCount.ToString());
            script.AppendLine(createMapTableScript);
            // Column types wider than @maxLen characters are capped at 4000 in the declarations
            // built below.
            script.AppendLine(@"DECLARE @maxLen INT SET @maxLen=4000
DECLARE @maxLenStr NVARCHAR(4) SET @maxLenStr=CONVERT(NVARCHAR(4),@maxLen)
DECLARE @item NVARCHAR(4000) SET @item=''

DECLARE @exceededDeclare BIT SET @exceededDeclare=0

DECLARE @declareStatement NVARCHAR(4000) SET @declareStatement = ''
DECLARE @declareStatementReserve NVARCHAR(4000) SET @declareStatementReserve = ''
DECLARE @declareTableStatement NVARCHAR(4000) SET @declareTableStatement = ''
DECLARE @declareTableStatementReserve NVARCHAR(4000) SET @declareTableStatementReserve = ','
DECLARE @commaSepFields NVARCHAR(4000) SET @commaSepFields = ''
DECLARE @commaSepVars NVARCHAR(4000) SET @commaSepVars = ''
DECLARE @commaSepNames NVARCHAR(4000) SET @commaSepNames = ''

");
            script.AppendLine(dropTempTableScript);
            // The work table must exist before the column query below reads its metadata from
            // information_schema.
            script.AppendLine(createTempTableScript);
            // One SELECT over the work-table columns builds all lists at once through variable
            // assignment. varchar, text and ntext map to nvarchar; a length of 1 gets no suffix,
            // -1 becomes (max), and above 4000 becomes (4000). When the next declaration would
            // push @declareStatement past 3990 characters, the statement built so far moves to
            // @declareStatementReserve and a new one starts, and the batch joins both.
            script.Append(@"

SELECT 
    @item=COLUMN_NAME+' ' +
        CASE 
            WHEN data_type = 'varchar' OR data_type = 'text' OR data_type = 'ntext'
            THEN 
                'nvarchar' +
                CASE
	                WHEN character_maximum_length = 1 THEN ''
	                WHEN character_maximum_length = -1 THEN '(max)'
	                WHEN character_maximum_length > @maxLen THEN '(' + @maxLenStr + ')'
	                ELSE '(' + CONVERT(NVARCHAR(16), character_maximum_length) + ')'
                END
				

            WHEN data_type = 'char' OR data_type = 'nvarchar' OR data_type = 'binary'
            THEN 
                data_type +
                CASE
	                WHEN character_maximum_length = 1 THEN ''
	                WHEN character_maximum_length = -1 THEN '(max)'
	                WHEN character_maximum_length > @maxLen THEN '(' + @maxLenStr + ')'
	                ELSE '(' + CONVERT(NVARCHAR(16), character_maximum_length) + ')'				
                END

			
			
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
        END,

	@exceededDeclare=
		CASE
			WHEN LEN(@declareStatement) + LEN(@item) > 3990 THEN 1
			ELSE 0
		END,

	@declareStatementReserve=
		CASE @exceededDeclare 
			WHEN 1 THEN  @declareStatement
			ELSE @declareStatementReserve
		END,
	@declareStatement=
		CASE @exceededDeclare 
			WHEN 1 THEN  'DECLARE @' + @item + ' '
			ELSE @declareStatement + 'DECLARE @' + @item + ' '
		END,

	@declareTableStatementReserve=
		CASE @exceededDeclare 
			WHEN 1 THEN  @declareTableStatement
			ELSE @declareTableStatementReserve
		END,
	@declareTableStatement=
		CASE @exceededDeclare 
			WHEN 1 THEN  '" + myColumn + @"'+@item + ','
			ELSE @declareTableStatement + '" + myColumn + @"'+@item + ','
		END,
    @commaSepFields = @commaSepFields + COLUMN_NAME + ',' ,
    @commaSepVars = @commaSepVars+ '@' + COLUMN_NAME + ',' ,");
        // Each column gets the "My" prefix when key fields are given and no prefix otherwise, so
        // the names match the @tb declaration.
        script.Append(@"
    @commaSepNames = @commaSepNames+'" + myColumn + @"'+COLUMN_NAME + ','");
            // With key fields this also builds the join condition; otherwise it appends an empty
            // line.
            script.AppendLine(select);
            script.Append(@"FROM information_schema.columns
WHERE ");

            // Restricts the metadata rows to the work table and, when key fields are given, to the
            // key column names.
            script.AppendLine(columnWherePart);
            // Each list ends with a separator left by the accumulation, and SUBSTRING to LEN - 1
            // removes it.
            script.AppendLine(@"
SET @declareTableStatementReserve = SUBSTRING ( @declareTableStatementReserve, 1, LEN(@declareTableStatementReserve)-1)
SET @declareTableStatement = SUBSTRING (@declareTableStatement, 1, LEN(@declareTableStatement) - 1 )
SET @commaSepFields = SUBSTRING ( @commaSepFields, 1, LEN(@commaSepFields) - 1)
SET @commaSepVars = SUBSTRING ( @commaSepVars, 1, LEN(@commaSepVars) - 1)
SET @commaSepNames = SUBSTRING ( @commaSepNames, 1, LEN(@commaSepNames) - 1 )");
            script.AppendLine(joinCondition);
            script.AppendLine();
            // The batch below is one string; the lists built above are spliced in between closed
            // and reopened literals.
            script.AppendLine(@"EXECUTE(
'DECLARE @count INT SET @count = " + rowCount.ToString());
            script.AppendLine(@"' + @declareStatementReserve + @declareStatement +
'DECLARE @tb TABLE( ' + 
@declareTableStatement + ')

DECLARE PagingCursor CURSOR DYNAMIC READ_ONLY FOR");
            // The encoded selectSupplement goes directly before the spliced column list.
            script.AppendLine("SELECT " + selectSupplementEncoded + "' + @commaSepFields + N'");
            script.AppendLine("FROM " + selectFromClause);
            script.Append(_nullSqlStringParameterValueProvider.GetWhere("WHERE ", selectFilter));
            script.AppendLine("ORDER BY " + selectSorting);
            // FETCH RELATIVE on a freshly opened cursor moves to that 1-based position. For
            // example, startRowIndex 20 with rowCount 10 reads row 21, and the loop inserts rows
            // 21 to 30, or fewer if the source ends first.
            script.AppendLine(@"
OPEN PagingCursor

FETCH RELATIVE " + (startRowIndex + 1).ToString() + @" FROM PagingCursor
INTO ' + @commaSepVars + '  

WHILE @count>0 and @@FETCH_STATUS=0
BEGIN
    INSERT @tb(' + @commaSepNames + ') VALUES (' + @commaSepVars + ')
    FETCH  NEXT FROM PagingCursor INTO '+@commaSepVars+N'
    SET @count = @count-1
END

CLOSE PagingCursor
DEALLOCATE PagingCursor
");
            script.Append(resultSelect);
            script.AppendLine("')");
            // The work table is dropped once the batch has run, just as it was before creation.
            script.AppendLine(dropTempTableScript);
            return script.ToString();
        }

        /// <summary>
        /// Only selectSupplement is guarded against null; the other strings pass through SqlEncode
        /// and must not be null.
        /// </summary>
        public string NumerationQuery(string sorting, string fromClause, string filter, string keyFilter, string[] keyFields, string selectSupplement)
        {
            StringBuilder script = new StringBuilder();
            string selectSorting = SqlEncode(sorting);
            string selectFromClause = SqlEncode(fromClause);
            string selectFilter = SqlEncode(filter);
            string selectKeyFilter = SqlEncode(keyFilter);
            string selectSupplementEncoded = SqlEncode(selectSupplement ?? string.Empty);
            // Table names of this query's own, as in PageQuery.
            string tempTable = "tempTable" + Guid.NewGuid().ToString("N");
            string tempTable2 = tempTable + "2";
            // The batch reads these values as variables at run time, and the N'...' literals turn
            // the encoded text back into the original.
            script.AppendLine("DECLARE @sorting NVARCHAR(4000) SET @sorting = N'" + selectSorting + "'");
            script.AppendLine("DECLARE @fromClause NVARCHAR(4000) SET @fromClause = N'" + selectFromClause + "'");
            script.AppendLine("DECLARE @filter NVARCHAR(4000) SET @filter = N'" + selectFilter + "'");
            script.AppendLine("DECLARE @keyFilter NVARCHAR(4000) SET @keyFilter = N'" + selectKeyFilter + "'");
script.AppendLine(@"
DECLARE @whereFilter NVARCHAR(4000) SET @whereFilter=
    CASE
        WHEN @filter='' THEN ''
        else ' WHERE '+@filter
    END

DECLARE @maxLen INT SET @maxLen=4000
DECLARE @maxLenStr NVARCHAR(4) SET @maxLenStr=CONVERT(NVARCHAR(4),@maxLen)

DECLARE @item VARCHAR(4000) SET @item=''
DECLARE @type VARCHAR(4000) SET @type=''
DECLARE @names VARCHAR(4000) SET @names=''
DECLARE @casts VARCHAR(4000) SET @casts=''

IF OBJECT_ID (N'" + tempTable + @"', N'U') IS NOT NULL 
	DROP TABLE " + tempTable + @"

");
            // SELECT TOP 0 * copies the definitions of all source columns into the work table;
            // this runs directly, so fromClause and filter are used unencoded.
            script.Append("SELECT TOP 0 * INTO " + tempTable + " ");
            script.AppendLine("FROM " + fromClause);
            script.Append(_nullSqlStringParameterValueProvider.GetWhere("WHERE ", filter));
// Picks each work-table column whose name occurs anywhere in the key filter text through
// CHARINDEX, so a name contained in a longer name in the filter is picked too. For each picked
// column it adds the name to @names and a CAST to its mapped type to @casts. The batch copies the
// filtered rows in sort order into the first table and numbers them from 1 via IDENTITY into the
// second. It then returns RowNumber for the rows that match the key filter.
script.AppendLine(@"

SELECT
	@item=
	case
		when charindex(column_name,@keyFilter)>0 then column_name
		else ''
	end,
	
	@type=
	case
		when @item!='' then
			CASE 
				WHEN data_type = 'varchar' OR data_type = 'text' OR data_type = 'ntext'
				THEN 
					'nvarchar' +
					CASE
						WHEN character_maximum_length = 1 THEN ''
						WHEN character_maximum_length = -1 THEN '(max)'
						WHEN character_maximum_length > @maxLen THEN '(' + @maxLenStr + ')'
						ELSE '(' + CONVERT(NVARCHAR(16), character_maximum_length) + ')'
					END
					

				WHEN data_type = 'char' OR data_type = 'nvarchar' OR data_type = 'binary'
				THEN 
					data_type +
					CASE
						WHEN character_maximum_length = 1 THEN ''
						WHEN character_maximum_length = -1 THEN '(max)'
						WHEN character_maximum_length > @maxLen THEN '(' + @maxLenStr + ')'
						ELSE '(' + CONVERT(NVARCHAR(16), character_maximum_length) + ')'				
					END

				
				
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
			END	
		else ''
	end,

	@names=@names+
	case
		when @item!='' then @item+','
		else ''
	end,
	
	@casts=@casts+
	case
		when @item!='' then ' cast ( ' + @item + ' as ' + @type+ ' ) as ' + @item + ',' 
		else ''
	end
FROM information_schema.columns
WHERE table_name='" + tempTable + @"'

IF OBJECT_ID (N'" + tempTable + @"', N'U') IS NOT NULL 
	DROP TABLE " + tempTable + @"

IF OBJECT_ID (N'" + tempTable2 + @"', N'U') IS NOT NULL 
	DROP TABLE " + tempTable2 + @"

SET @names = SUBSTRING ( @names, 1, LEN(@names) - 1)
SET @casts = SUBSTRING ( @casts, 1, LEN(@casts) - 1 )

execute
(
'SELECT '+@casts+'
INTO " + tempTable + @" 
FROM '+@fromClause+'
'+@whereFilter+'
ORDER BY '+@sorting+'

SELECT "+selectSupplementEncoded+@"IDENTITY (BIGINT,1,1) AS RowNumber, 
'+@names+'
INTO " + tempTable2 + @" FROM " + tempTable + @" 

SELECT RowNumber FROM " + tempTable2 + @" 
WHERE '+@keyFilter
)

IF OBJECT_ID (N'" + tempTable + @"', N'U') IS NOT NULL 
	DROP TABLE " + tempTable + @"

IF OBJECT_ID (N'" + tempTable2 + @"', N'U') IS NOT NULL 
	DROP TABLE " + tempTable2 + @"
");

            return script.ToString();
        }
        /// <summary>
        /// Builds an OR list for information_schema: keys a and b give "( ( column_name = 'a' ) OR(
        /// column_name = 'b' ) )", and Remove drops the last " OR". It is called only when keys is
        /// not empty, since an empty array would make Remove fail.
        /// </summary>
        private string GetKeyWhere(string[] keys)
        {
            var result = new StringBuilder();
            result.Append("( ");
            foreach (string key in keys)
                result.Append("( column_name = '" + SqlEncode(key ?? string.Empty) + "' ) OR");
            result.Remove(result.Length - 3, 3);
            result.Append(" )");
            return result.ToString();
        }
        
        /// <summary>
        /// Doubles apostrophes so the text can sit inside a T-SQL string literal, so O'Brien
        /// becomes O''Brien; a null value throws.
        /// </summary>
        private string SqlEncode(string value)
        {
            return value.Replace("'", "''");
        }
    }
}
