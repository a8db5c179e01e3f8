/*
 * Turns filters stored as delimited text into DevExpress criteria and SQL, and finds and fills the
 * "?@" parameter tokens inside filter expressions. ParseSymbolicFilter goes through ParseLazy,
 * which splits the text into a row of column names and rows of two-digit-coded cells. ParseFilter
 * renders each cell as criteria text with the help of filterValueCaseToOperator,
 * GetClarionDateString, GetSqlString and PrepareLike, and ParseLazy ANDs the cells of a row and
 * ORs the rows together. The parameter methods work on the string alone, and the only shared state
 * is the static operator table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Optima.Common.DataAccess.DataBase;
using DevExpress.Data.Filtering;
using System.Globalization;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;
using Optima.Common.Logic.Filters;
using Optima.Common.Logic.Filters.Parser;

namespace Optima.Common.View.WinForms.Filters.Parser;

/// <summary>
/// Implementacja <see cref="IFilterParser"/> dla środowiska DevExpress.
/// </summary>
[System.ComponentModel.Localizable(false)]
public class DevExFilterParser : IFilterParser
    {
        /// <summary>
        /// Maps the two-digit code at the start of a filter cell to the operator text ParseFilter
        /// writes. Codes 7 and 8 are both Between, and 8 is negated with a "Not" prefix. Odd codes
        /// 9 to 15 are Like and even codes 10 to 16 are Not Like, with ParseFilter choosing the
        /// wildcards. A code outside 1 to 18 makes the lookup throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<int, string> filterValueCaseToOperator = new Dictionary<int, string>
        {
            {  1, "=" },
            {  2, "<>" },
            {  3, ">=" },
            {  4, ">" },
            {  5, "<=" },
            {  6, "<" },
            {  7, "Between" },
            {  8, "Between" },
            {  9, "Like" },
            { 10, "Not Like" },
            { 11, "Like" },
            { 12, "Not Like" },
            { 13, "Like" },
            { 14, "Not Like" },
            { 15, "Like" },
            { 16, "Not Like" },
            { 17, "Is Null" },
            { 18, "Is Not Null" }
        };

        /// <summary>
        /// True when the text has at least two characters and the second is not a space; a null
        /// string throws.
        /// </summary>
        public bool CanConvertSymbolicFilter(string clarionFilter)
        {
            return (clarionFilter.Length >= 2) && (clarionFilter[1] != ' ');
        }

        public string ParseSymbolicFilter(DatabaseEntityInfoCollection databaseEntities, string clarionFilter)
        {
            // Without entity metadata no column can be resolved, so the result is an empty string;
            // an empty string is also returned when ParseLazy yields null.
            if (databaseEntities != null)
            {
                CriteriaOperator criteriaOperator = ParseLazy(databaseEntities, clarionFilter);
                if (criteriaOperator != null)
                    return criteriaOperator.ToString();
            }
            return string.Empty;
        }

        public List<FilterOperand> GetParametersFromExpression(string expression)
        {
            List<FilterOperand> paramList = new List<FilterOperand>();
            int indexOf = 0;
            StringBuilder newExpression = new StringBuilder(expression);

            // Each pass handles one "?@" token, and indexOf++ moves the next search past the
            // current match. The token ends at the first space after the next ':', or at the end
            // of the string when either is missing.
            while ((indexOf = expression.IndexOf("?@", indexOf)) != -1)
            {
                int indexOfColon = expression.IndexOf(':', indexOf);
                             
                if (indexOfColon == -1)
                    indexOfColon = expression.Length;
                else
                {
                    indexOfColon = expression.IndexOf(' ', indexOfColon);
                    if (indexOfColon == -1)
                        indexOfColon = expression.Length;
                }

                int pos = indexOf;
                // A token wrapped in single quotes keeps its quotes. In "[Kod] = '?@S10:Kod' And
                // ...", "?@" is at 9 and the space after the colon at 19. Characters 8 and 18 are
                // quotes, so pos becomes 8 and param is "'?@S10:Kod'".
                if (pos > 0 && expression[pos - 1] == '\'' && expression[indexOfColon - 1] == '\'')
                    pos--;
                    
                // Closing parentheses glued to the token, as in "(?@N:x)", are cut off.
                string param = expression.Substring(pos, indexOfColon - pos).TrimEnd(')');

                var operand = FilterOperand.Parse(param);
                // A token repeated with the same ParameterName and ParameterMask is listed once,
                // in order of first appearance.
                if (!paramList.Exists(item => item.ParameterName == operand.ParameterName && item.ParameterMask == operand.ParameterMask))
                    paramList.Add(operand);
                newExpression.Replace(param, operand.ToString());
                indexOf++;
            }

            return paramList;
        }

        /// <summary>
        /// Walks a criteria tree depth first. GroupOperator operands are visited recursively, and
        /// each OperandProperty becomes a FilterOperand parsed from its LegacyToString text; other
        /// operator kinds add nothing.
        /// </summary>
        private List<FilterOperand> GetParameters(CriteriaOperator op)
        {
            List<FilterOperand> list = new List<FilterOperand>();
                
            if (op is GroupOperator)
            {
                var grOp = (GroupOperator) op;
                foreach (CriteriaOperator o in grOp.Operands)
                    list.AddRange(GetParameters(o));
            }
            else if (op is OperandProperty)
            {
                var opOp = (OperandProperty) op;
                list.Add(FilterOperand.Parse(opOp.LegacyToString()));
            }

            return list;
        }

        /// <summary>
        /// Parses the expression and renders it as a WHERE clause against every column of the given
        /// entities; a null collection throws.
        /// </summary>
        public string ConvertToSqlExpression(DatabaseEntityInfoCollection databaseEntities, string expression)
        { 
            var op = CriteriaOperator.Parse(expression);
            return DevExFilterConverter.GetWhereClauseWithColumns(op, databaseEntities.GetAllColumnList());
        }
            
        /// <summary>
        /// Each key's OriginalText is replaced everywhere with the converter's text for its value,
        /// in dictionary order. A key whose text lies inside another key's text therefore changes
        /// that one too when it is replaced first.
        /// </summary>
        public string SetParameterValues(string expression, IDictionary<FilterOperand, object> dictionary, global::Optima.Common.DataAccess.Querying.IFieldValueConverter converter)
        {
            StringBuilder newExpression = new StringBuilder();
            newExpression.Append(expression);

            foreach (KeyValuePair<FilterOperand, object> pair in dictionary)
                newExpression.Replace(pair.Key.OriginalText, converter.ConvertValue(pair.Value, false).ToString());

            return newExpression.ToString();
        }

        /// <summary>
        /// Only the "?@" marker is checked; the token around it is not examined.
        /// </summary>
        public bool ExpressionHasDynamicParameters(string expression)
        {
            return expression.Contains("?@");
        }

        /// <summary>
        /// Input is '|'-separated sections. The first is ignored, and the second lists up to five
        /// domain column names separated by '\\'. Each later section is a row whose '\\'-separated
        /// cells line up with those columns.
        /// </summary>
        private CriteriaOperator ParseLazy(DatabaseEntityInfoCollection collection, string filterExpression)
        {
            int indexOf = 0;
            int SUBSETSSEPPOS = 5;
            // Each separator '|' is rewritten to '$', and the search then skips past four
            // backslashes. A '|' inside the first four cells of the following section is therefore
            // kept as text, and a '|' at the very end stops the loop.
            while ((indexOf = filterExpression.IndexOf('|', indexOf)) != -1)
            {
                filterExpression = filterExpression.Remove(indexOf, 1).Insert(indexOf, "$");
                if (indexOf == filterExpression.Length - 1)
                    break;

                for (int i = 0; i < SUBSETSSEPPOS - 1; i++)
                    indexOf = filterExpression.IndexOf('\\', indexOf) + 1;                   
            }
            // The trailing separator is dropped before splitting, so no empty last section
            // appears; subsets[1] must exist or the next lookup throws.
            string[] subsets = filterExpression.TrimEnd('$').Split('$');
            var columns = new List<string>[SUBSETSSEPPOS];
            var domainColumns = new ColumnInfo[SUBSETSSEPPOS];

            // More than five column names overflow domainColumns and throw; empty names leave
            // their slot null.
            string[] dColumns = subsets[1].Split('\\');
            for (int i = 0; i < dColumns.Length; i++)
            {
                if (!string.IsNullOrEmpty(dColumns[i]))
                    domainColumns[i] = collection.FindColumn(dColumns[i]);
            }

            for (int i = 0; i < SUBSETSSEPPOS; i++)
                columns[i] = new List<string>();
                    
            // Cell j of every row is appended to columns[j]; a row with more than five cells
            // throws.
            for (int i = 2; i < subsets.Length; i++)
            {
                string[] valsToDevide = subsets[i].Split('\\');
                for (int j = 0; j < valsToDevide.Length; j++)
                    columns[j].Add(valsToDevide[j]);
            }

            // The row count comes from the first column. Every row must supply a cell for each
            // resolved column, or columns[j][i] throws.
            int count = columns[0].Count;
            var operands = new List<CriteriaOperator>();
            for (int i = 0; i < count; i++)
            {
                List<CriteriaOperator> lEachDomain = new List<CriteriaOperator>();
                for (int j = 0; j < SUBSETSSEPPOS; j++)
                {
                    // Slots without a resolved column are skipped, and a cell that renders empty
                    // adds no condition.
                    if (domainColumns[j] == null)
                        continue;

                    string header = ParseFilter(domainColumns[j], columns[j][i]);
                    if (!String.IsNullOrEmpty(header))
                    {
                        CriteriaOperator db = CriteriaOperator.Parse(header);
                        lEachDomain.Add(db);
                    }
                }

                // A row without conditions adds nothing; when no row is left, CriteriaOperator.Or
                // receives an empty array.
                if (lEachDomain.Count > 0)
                {
                    CriteriaOperator t = CriteriaOperator.And(lEachDomain.ToArray());
                    operands.Add(t);
                }
            }

            CriteriaOperator op = CriteriaOperator.Or(operands.ToArray());

            return op;
        }

        /// <summary>
        /// Turns one cell into criteria text: the first two characters are the operator code and
        /// the rest is the value. On a numeric column Qty, "05100" gives code 5 and value "100",
        /// rendered "'100'", so the result is "[Qty] &lt;= '100'". Likewise "0710,20" gives "[Qty]
        /// Between('10', '20')". An empty cell returns an empty string, and a shorter cell or a
        /// non-numeric code throws.
        /// </summary>
        private string ParseFilter(ColumnInfo column, string filter)
        {
            string filterExpr = String.Empty;

            if (!string.IsNullOrEmpty(filter))
            {
                string colName = column.Name;
                string filterCase = filter.Substring(0, 2);
                int fc = int.Parse(filterCase);
                string valuesString = filter.Remove(0, 2);

                var values = new StringBuilder();

                if (!string.IsNullOrEmpty(valuesString))
                {
                    // Dates are day counts rendered by GetClarionDateString. Both Between codes
                    // need a comma separating the two ends, or valArray[1] throws.
                    if (column.Type.NotNullType == typeof (DateTime))
                    {
                        if (fc == 7 || fc == 8)
                        {
                            var valArray = valuesString.Split(',');
                            values.Append(GetClarionDateString(valArray[0]));
                            values.Append(", ");
                            values.Append(GetClarionDateString(valArray[1]));
                        }
                        else
                            values.Append(GetClarionDateString(valuesString));
                    }
                    else if (column.Type.NotNullType == typeof(string))
                    {
                        // String values are wrapped in single quotes around GetSqlString output,
                        // so the value "abc" becomes "'abc'" before PrepareLike.
                        values.Append("'");

                        if (fc == 7 || fc == 8)
                        {
                            var valArray = valuesString.Split(new[] {","}, StringSplitOptions.None);
                            values.Append(GetSqlString(valArray[0]));
                            values.Append("', '");
                            values.Append(GetSqlString(valArray[1]));
                        }
                        else
                            values.Append(GetSqlString(valuesString));

                        values.Append("'");
                    }
                    else
                    {
                        // Every other type is quoted as it stands, without escaping.
                        values.Append("'");

                        if (fc == 7 || fc == 8)
                        {
                            var valArray = valuesString.Split(',');
                            values.Append(valArray[0]);
                            values.Append("', '");
                            values.Append(valArray[1]);
                        }
                        else
                            values.Append(valuesString);

                        values.Append("'");
                    }
                }

                // Codes 17 and 18 ignore any value text, and codes 15 and 16 fall to the default
                // branch: Like and Not Like with no wildcards added.
                string sValues = values.ToString();

                switch (fc)
                {
                    case 7:
                        filterExpr = "[" + colName + "] " + filterValueCaseToOperator[fc] + "(" + sValues + ")";
                        break;
                    case 8:
                        filterExpr = "Not " + "[" + colName + "] " + filterValueCaseToOperator[fc] + "(" + sValues + ")";
                        break;
                    case 9:
                    case 10:
                        // With code 9 on a string column, "'abc'" becomes "[Name] Like 'abc%'".
                        // Codes 11 and 12 put the wildcard in front, and 13 and 14 on both sides.
                        filterExpr = "[" + colName + "] " + filterValueCaseToOperator[fc] + " " + PrepareLike(sValues, false, true);
                        break;
                    case 11:
                    case 12:
                        filterExpr = "[" + colName + "] " + filterValueCaseToOperator[fc] + " " + PrepareLike(sValues, true, false);
                        break;
                    case 13:
                    case 14:
                        filterExpr = "[" + colName + "] " + filterValueCaseToOperator[fc] + " " + PrepareLike(sValues, true, true);
                        break;
                    case 17:
                    case 18:
                        filterExpr = "[" + colName + "] " + filterValueCaseToOperator[fc];
                        break;
                    default:
                        filterExpr = "[" + colName + "] " + filterValueCaseToOperator[fc] + " " + sValues;
                        break;
                }
            }
            return filterExpr;
        }

        private string GetClarionDateString(string dateString)
        {
            string result = string.Empty;
            if (dateString.StartsWith("?@D"))
            {
                var val = dateString.Substring(dateString.IndexOf(':') + 1);
                var doubleValue = 0.0;
                if (Double.TryParse(val, out doubleValue))
                {
                    var cDate = DateTimeExtensions.DefaultClarionDate;
                    var date = $"#{cDate.AddDays(doubleValue).ToString("d", DateTimeFormatInfo.InvariantInfo)}#";
                    result = "'" + dateString.Replace(val, date) + "'";
                }
                else
                    result = "'" + dateString + "'";
            }
            else if (dateString.StartsWith("{"))
            {
                result = "'" + dateString + "'";
            }
            else
            {
                var cDate = DateTimeExtensions.DefaultClarionDate;
                // Anything else must be a day count. "3" becomes "#", then DefaultClarionDate plus
                // three days in invariant short-date form (MM/dd/yyyy), then "#". A non-number
                // throws FormatException, and both parse calls use the current culture.
                result = $"#{cDate.AddDays(double.Parse(dateString)).ToString("d", DateTimeFormatInfo.InvariantInfo)}#";
            }

            return result;
        }

        private string GetSqlString(string sqlString)
        {
            string result = string.Empty;
            if (sqlString.StartsWith("?@S"))
                result = sqlString.Replace('\'', '"');
            else
                result = sqlString.Trim('\'').Replace("'", "''");

            return result;
        }

        /// <summary>
        /// Puts % just inside the quotes: with both flags, "'abc'" becomes "'%abc%'".
        /// </summary>
        private string PrepareLike(string value1, bool addWildCardStart, bool addWildCardEnd)
        {
            string result = value1;

            if (addWildCardEnd)
                result = result.TrimEnd('\'') + "%'";

            if (addWildCardStart)
                result = "'%" + result.TrimStart('\'');

            return result;
        }
    }
