/*
 * Builds Microsoft SQL Server WHERE-clause fragments by appending text to the MsSqlFilterBuilder
 * passed to the constructor. Each comparison method appends a field name, an operator and values
 * run through the builder's FieldValueConverter, then returns that same builder so calls can be
 * chained. Conditional overloads evaluate an AppendIf rule with the private Check helper. They
 * then either delegate to the plain overload or call the builder's Cancel instead of appending.
 * Nested builders, raw SQL expressions and subqueries are added in parentheses, and the domain
 * helpers near the end compose several conditions through the builder's And property.
 */
using CDNBase;
using CDNHeal;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Optima.Common.DataAccess.Querying
{
    /// <summary>
    /// Metody pulbiczne sluzace do budowania warunkow selekcji Filter budowanych dla serwera Microsoft Sql.
    /// </summary>
    [Localizable(false)]
    public class MsSqlFilterCondition : IFilterCondition
    {
        /// <summary>
        /// Matches a whole string that opens with '(', closes with ')' and has no ')' in between.
        /// For "(a = 1)" it matches, but for "(a = 1) OR (b = 2)" it does not, because of the inner
        /// ')'. AddFilterBuilder appends matching text as it is and wraps everything else.
        /// </summary>
        static readonly Regex nonWrappedWithParentheses = new Regex(@"^\([^\)]*\)$", RegexOptions.Compiled);

        /// <summary>
        /// The single builder that every method writes into and returns. It is set once in the
        /// constructor, so all conditions from this instance end up in the same filter text.
        /// </summary>
        private MsSqlFilterBuilder sqlFilterBuilder;

        /// <summary>
        /// The builder is not checked for null here, and every member dereferences it, so a null
        /// builder fails on first use.
        /// </summary>
        public MsSqlFilterCondition(MsSqlFilterBuilder filterBuilder)
        {
            sqlFilterBuilder = filterBuilder;
        }

        #region IFilterCondition Members

        /// <summary>
        /// Null and DBNull.Value become "IS NULL", because an equality comparison with NULL in SQL
        /// does not match rows. Any other value is converted and its ToString result is appended
        /// after " = ". For example, field F with value 5 gives "F = " followed by the converter's
        /// rendering of 5.
        /// </summary>
        public IFilterBuilder Equals(string fieldName, object value)
        {
            sqlFilterBuilder.Append(fieldName);

            if (IsNullOrDBNull(value))
            {
                sqlFilterBuilder.Append(" IS NULL");
            }
            else
            {
                object val = sqlFilterBuilder.FieldValueConverter.ConvertValue(value, false);
                sqlFilterBuilder.Append(" = ");
                sqlFilterBuilder.Append(val.ToString());
            }

            return sqlFilterBuilder;
        }

        /// <summary>
        /// The result of the positivity test is passed as param with AppendIf.IsTrue. So 0 or -3
        /// cancels, while 7 appends an equality against 7.
        /// </summary>
        public IFilterBuilder EqualsIfPositive(string fieldName, int value)
        {
            return Equals(fieldName, value, AppendIf.IsTrue, value > 0);
        }

        /// <summary>
        /// Only zero cancels; negative numbers are compared just like positive ones.
        /// </summary>
        public IFilterBuilder EqualsIfNotZero(string fieldName, int value)
        {
            return Equals(fieldName, value, AppendIf.IsTrue, value != 0);
        }

        /// <summary>
        /// The test is inverted here: IsNullOrEmpty is passed with AppendIf.IsFalse, so null or ""
        /// cancels. Any other string, including whitespace, is appended.
        /// </summary>
        public IFilterBuilder EqualsIfNotEmpty(string fieldName, string value)
        {
            return Equals(fieldName, value, AppendIf.IsFalse, string.IsNullOrEmpty(value));
        }

        /// <summary>
        /// The AppendIf rule is checked against the compared value itself. With AppendIf.NotEmpty,
        /// a null or empty value cancels instead of producing "IS NULL". With IsTrue or IsFalse,
        /// the value must be a boxed bool.
        /// </summary>
        public IFilterBuilder Equals(string fieldName, object value, AppendIf appendCondition)
        {
            if (Check(appendCondition, value))
            {
                Equals(fieldName, value);
            }
            else
            {
                // Cancel is called in place of the condition, and the same builder is still
                // returned so the chain can continue.
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// Unlike the three-argument form, the rule is tested on the separate param. This lets the
        /// caller gate the condition on anything while the value is compared unchanged.
        /// </summary>
        public IFilterBuilder Equals(string fieldName, object value, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                Equals(fieldName, value);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// Mirror of Equals: null or DBNull gives "IS NOT NULL", and any other value is converted
        /// and appended after " &lt;&gt; ".
        /// </summary>
        public IFilterBuilder NotEquals(string fieldName, object value)
        {
            sqlFilterBuilder.Append(fieldName);

            if (IsNullOrDBNull(value))
            {
                sqlFilterBuilder.Append(" IS NOT NULL");
            }
            else
            {
                object val = sqlFilterBuilder.FieldValueConverter.ConvertValue(value, false);
                sqlFilterBuilder.Append(" <> ");
                sqlFilterBuilder.Append(val.ToString());
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// The gating rule is applied to the value itself, exactly as in the matching Equals
        /// overload.
        /// </summary>
        public IFilterBuilder NotEquals(string fieldName, object value, AppendIf appendCondition)
        {
            if (Check(appendCondition, value))
            {
                NotEquals(fieldName, value);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// The gate is the separate param; the value is passed on unchanged.
        /// </summary>
        public IFilterBuilder NotEquals(string fieldName, object value, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                NotEquals(fieldName, value);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// Writes the literal 1 without going through the FieldValueConverter, giving "F = 1".
        /// </summary>
        public IFilterBuilder IsTrue(string fieldName)
        {
            return SimpleBoolCondition(fieldName, true);
        }

        /// <summary>
        /// fieldName = 1
        /// </summary>
        /// <param name="fieldName">Pole</param>
        public IFilterBuilder IsTrue(string fieldName, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                IsTrue(fieldName);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// Writes the literal 0, giving "F = 0".
        /// </summary>
        public IFilterBuilder IsFalse(string fieldName)
        {
            return SimpleBoolCondition(fieldName, false);
        }

        /// <summary>
        /// fieldName = 0
        /// </summary>
        /// <param name="fieldName">Pole</param>
        public IFilterBuilder IsFalse(string fieldName, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                IsFalse(fieldName);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// There is no null branch here. The value goes straight to the converter and its ToString
        /// result follows " &lt; ", so a null value depends entirely on what ConvertValue returns.
        /// </summary>
        public IFilterBuilder LesserThan(string fieldName, object value)
        {
            sqlFilterBuilder.Append(fieldName);

            object val = sqlFilterBuilder.FieldValueConverter.ConvertValue(value, false);

            sqlFilterBuilder.Append(" < ");
            sqlFilterBuilder.Append(val.ToString());

            return sqlFilterBuilder;
        }

        /// <summary>
        /// The int itself is the compared value; the positivity test only decides whether anything
        /// is appended.
        /// </summary>
        public IFilterBuilder LesserThanIfPositive(string fieldName, int value)
        {
            return LesserThan(fieldName, value, AppendIf.IsTrue, value > 0);
        }

        public IFilterBuilder LesserThanIfNotZero(string fieldName, int value)
        {
            return LesserThan(fieldName, value, AppendIf.IsTrue, value != 0);
        }

        /// <summary>
        /// Strings use the same gate as EqualsIfNotEmpty: null or empty cancels.
        /// </summary>
        public IFilterBuilder LesserThanIfNotEmpty(string fieldName, string value)
        {
            return LesserThan(fieldName, value, AppendIf.IsFalse, string.IsNullOrEmpty(value));
        }

        /// <summary>
        /// Check runs on the value itself, so AppendIf.NotEmpty cancels for a null value.
        /// </summary>
        public IFilterBuilder LesserThan(string fieldName, object value, AppendIf appendCondition)
        {
            if (Check(appendCondition, value))
            {
                LesserThan(fieldName, value);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        public IFilterBuilder LesserThan(string fieldName, object value, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                LesserThan(fieldName, value);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// Same shape as LesserThan with " &lt;= ", so the bound itself is included.
        /// </summary>
        public IFilterBuilder LesserOrEqual(string fieldName, object value)
        {
            sqlFilterBuilder.Append(fieldName);

            object val = sqlFilterBuilder.FieldValueConverter.ConvertValue(value, false);

            sqlFilterBuilder.Append(" <= ");
            sqlFilterBuilder.Append(val.ToString());

            return sqlFilterBuilder;
        }

        public IFilterBuilder LesserOrEqualIfPositive(string fieldName, int value)
        {
            return LesserOrEqual(fieldName, value, AppendIf.IsTrue, value > 0);
        }

        public IFilterBuilder LesserOrEqualIfNotZero(string fieldName, int value)
        {
            return LesserOrEqual(fieldName, value, AppendIf.IsTrue, value != 0);
        }

        public IFilterBuilder LesserOrEqualIfNotEmpty(string fieldName, string value)
        {
            return LesserOrEqual(fieldName, value, AppendIf.IsFalse, string.IsNullOrEmpty(value));
        }

        public IFilterBuilder LesserOrEqual(string fieldName, object value, AppendIf appendCondition)
        {
            if (Check(appendCondition, value))
            {
                LesserOrEqual(fieldName, value);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        public IFilterBuilder LesserOrEqual(string fieldName, object value, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                LesserOrEqual(fieldName, value);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// Same shape as LesserThan with " &gt; "; the value is converted before the operator is
        /// written.
        /// </summary>
        public IFilterBuilder GreaterThan(string fieldName, object value)
        {
            sqlFilterBuilder.Append(fieldName);

            object val = sqlFilterBuilder.FieldValueConverter.ConvertValue(value, false);

            sqlFilterBuilder.Append(" > ");
            sqlFilterBuilder.Append(val.ToString());

            return sqlFilterBuilder;
        }

        public IFilterBuilder GreaterThanIfPositive(string fieldName, int value)
        {
            return GreaterThan(fieldName, value, AppendIf.IsTrue, value > 0);
        }

        public IFilterBuilder GreaterThanIfNotZero(string fieldName, int value)
        {
            return GreaterThan(fieldName, value, AppendIf.IsTrue, value != 0);
        }

        public IFilterBuilder GreaterThanIfNotEmpty(string fieldName, string value)
        {
            return GreaterThan(fieldName, value, AppendIf.IsFalse, string.IsNullOrEmpty(value));
        }

        public IFilterBuilder GreaterThan(string fieldName, object value, AppendIf appendCondition)
        {
            if (Check(appendCondition, value))
            {
                GreaterThan(fieldName, value);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        public IFilterBuilder GreaterThan(string fieldName, object value, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                GreaterThan(fieldName, value);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// Same shape as LesserThan with " &gt;= ", so the bound itself is included.
        /// </summary>
        public IFilterBuilder GreaterOrEqual(string fieldName, object value)
        {
            sqlFilterBuilder.Append(fieldName);

            object val = sqlFilterBuilder.FieldValueConverter.ConvertValue(value, false);

            sqlFilterBuilder.Append(" >= ");
            sqlFilterBuilder.Append(val.ToString());

            return sqlFilterBuilder;
        }

        public IFilterBuilder GreaterOrEqualIfPositive(string fieldName, int value)
        {
            return GreaterOrEqual(fieldName, value, AppendIf.IsTrue, value > 0);
        }

        public IFilterBuilder GreaterOrEqualIfNotZero(string fieldName, int value)
        {
            return GreaterOrEqual(fieldName, value, AppendIf.IsTrue, value != 0);
        }

        public IFilterBuilder GreaterOrEqualIfNotEmpty(string fieldName, string value)
        {
            return GreaterOrEqual(fieldName, value, AppendIf.IsFalse, string.IsNullOrEmpty(value));
        }

        public IFilterBuilder GreaterOrEqual(string fieldName, object value, AppendIf appendCondition)
        {
            if (Check(appendCondition, value))
            {
                GreaterOrEqual(fieldName, value);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        public IFilterBuilder GreaterOrEqual(string fieldName, object value, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                GreaterOrEqual(fieldName, value);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// The '%' wildcard is added before conversion, so it ends up inside the converted literal.
        /// The value "Ab" is converted as "Ab%" and matches text starting with Ab. A null value
        /// becomes "%", because string concatenation treats null as empty.
        /// </summary>
        public IFilterBuilder BeginsWith(string fieldName, string value)
        {
            string val = sqlFilterBuilder.FieldValueConverter.ConvertValue(value + "%", false) as string;

            sqlFilterBuilder.Append(fieldName);
            sqlFilterBuilder.Append(" LIKE ");
            sqlFilterBuilder.Append(val);

            return sqlFilterBuilder;
        }

        public IFilterBuilder BeginsWith(string fieldName, string value, AppendIf appendCondition)
        {
            if (Check(appendCondition, value))
            {
                BeginsWith(fieldName, value);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// The gate is the separate param; the prefix value is passed on unchanged.
        /// </summary>
        public IFilterBuilder BeginsWith(string fieldName, string value, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                BeginsWith(fieldName, value);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// Wildcards go on both sides before conversion: "Ab" is converted as "%Ab%", which matches
        /// Ab anywhere in the field.
        /// </summary>
        public IFilterBuilder Contains(string fieldName, string value)
        {
            string val = sqlFilterBuilder.FieldValueConverter.ConvertValue("%" + value + "%", false) as string;

            sqlFilterBuilder.Append(fieldName);
            sqlFilterBuilder.Append(" LIKE ");
            sqlFilterBuilder.Append(val);

            return sqlFilterBuilder;
        }

        public IFilterBuilder Contains(string fieldName, string value, AppendIf appendCondition)
        {
            if (Check(appendCondition, value))
            {
                Contains(fieldName, value);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        public IFilterBuilder Contains(string fieldName, string value, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                Contains(fieldName, value);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// Same pattern as Contains but with NOT LIKE, so rows whose field contains the text are
        /// excluded.
        /// </summary>
        public IFilterBuilder NotContains(string fieldName, string value)
        {
            string val = sqlFilterBuilder.FieldValueConverter.ConvertValue("%" + value + "%", false) as string;

            sqlFilterBuilder.Append(fieldName);
            sqlFilterBuilder.Append(" NOT LIKE ");
            sqlFilterBuilder.Append(val);

            return sqlFilterBuilder;
        }

        public IFilterBuilder NotContains(string fieldName, string value, AppendIf appendCondition)
        {
            if (Check(appendCondition, value))
            {
                NotContains(fieldName, value);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        public IFilterBuilder NotContains(string fieldName, string value, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                NotContains(fieldName, value);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// The tuple forms take Item1 as the lower bound and Item2 as the upper bound, then
        /// delegate to the two-value overloads.
        /// </summary>
        public IFilterBuilder Between(string fieldName, (object, object) rangeValue)
        {
            return Between(fieldName, rangeValue.Item1, rangeValue.Item2);
        }

        public IFilterBuilder Between(string fieldName, (object, object) rangeValue, AppendIf appendCondition, object param)
        {
            return Between(fieldName, rangeValue.Item1, rangeValue.Item2, appendCondition, param);
        }

        public IFilterBuilder NotBetween(string fieldName, (object, object) rangeValue)
        {
            return NotBetween(fieldName, rangeValue.Item1, rangeValue.Item2);
        }

        public IFilterBuilder NotBetween(string fieldName, (object, object) rangeValue, AppendIf appendCondition, object param)
        {
            return NotBetween(fieldName, rangeValue.Item1, rangeValue.Item2, appendCondition, param);
        }

        /// <summary>
        /// Both bounds are converted before anything is appended. SQL BETWEEN includes both ends,
        /// so bounds 1 and 5 give "F BETWEEN 1 AND 5" and match 1 through 5. Bounds given in
        /// reverse order match no rows.
        /// </summary>
        public IFilterBuilder Between(string fieldName, object beginValue, object endValue)
        {
            object beginVal = sqlFilterBuilder.FieldValueConverter.ConvertValue(beginValue, false);
            object endVal = sqlFilterBuilder.FieldValueConverter.ConvertValue(endValue, false);

            sqlFilterBuilder.Append(fieldName);
            sqlFilterBuilder.Append(" BETWEEN ");
            sqlFilterBuilder.Append(beginVal.ToString());
            sqlFilterBuilder.Append(" AND ");
            sqlFilterBuilder.Append(endVal.ToString());

            return sqlFilterBuilder;
        }

        /// <summary>
        /// The gate is param; both bounds are passed on unchanged.
        /// </summary>
        public IFilterBuilder Between(string fieldName, object beginValue, object endValue, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                Between(fieldName, beginValue, endValue);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        public IFilterBuilder BetweenFields(string beginFieldName, string endFieldName, object value, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                BetweenFields(beginFieldName, endFieldName, value);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// The roles are reversed here: the converted value is on the left and two column names are
        /// the bounds. Value 10 with columns A and B gives "10 BETWEEN A AND B", which selects rows
        /// whose own range covers the value. The column names are appended verbatim.
        /// </summary>
        public IFilterBuilder BetweenFields(string beginFieldName, string endFieldName, object value)
        {
            object valParam = sqlFilterBuilder.FieldValueConverter.ConvertValue(value, false);

            sqlFilterBuilder.Append(valParam.ToString());
            sqlFilterBuilder.Append(" BETWEEN ");
            sqlFilterBuilder.Append(beginFieldName);
            sqlFilterBuilder.Append(" AND ");
            sqlFilterBuilder.Append(endFieldName);

            return sqlFilterBuilder;
        }

        /// <summary>
        /// NOT BETWEEN excludes both bounds as well as everything between them.
        /// </summary>
        public IFilterBuilder NotBetween(string fieldName, object beginValue, object endValue)
        {
            object beginVal = sqlFilterBuilder.FieldValueConverter.ConvertValue(beginValue, false);
            object endVal = sqlFilterBuilder.FieldValueConverter.ConvertValue(endValue, false);

            sqlFilterBuilder.Append(fieldName);
            sqlFilterBuilder.Append(" NOT BETWEEN ");
            sqlFilterBuilder.Append(beginVal.ToString());
            sqlFilterBuilder.Append(" AND ");
            sqlFilterBuilder.Append(endVal.ToString());

            return sqlFilterBuilder;
        }

        public IFilterBuilder NotBetween(string fieldName, object beginValue, object endValue, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                NotBetween(fieldName, beginValue, endValue);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// Values are converted as a batch with ConvertValues, then joined with ", " inside
        /// parentheses. Converted 1, 2 and 3 give "F IN (1, 2, 3)".
        /// </summary>
        public IFilterBuilder In(string fieldName, object[] values)
        {
            object[] vals = sqlFilterBuilder.FieldValueConverter.ConvertValues(values, false);

            sqlFilterBuilder.Append(fieldName);
            sqlFilterBuilder.Append(" IN (");
            sqlFilterBuilder.Append(string.Join(", ", Array.ConvertAll<object, string>(vals, item => item.ToString())));
            sqlFilterBuilder.Append(")");

            return sqlFilterBuilder;
        }

        public IFilterBuilder In(string fieldName, object[] values, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                In(fieldName, values);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// Takes a raw SQL list or subquery. Null or empty text cancels instead of producing "F IN"
        /// with nothing after it. The text is wrapped in parentheses unless its trimmed form
        /// already starts with '(' and ends with ')'.
        /// </summary>
        public IFilterBuilder In(string fieldName, string sqlExpression)
        {
            if (!string.IsNullOrEmpty(sqlExpression))
            {
                sqlFilterBuilder.Append(fieldName);
                sqlFilterBuilder.Append(" IN ");
                sqlFilterBuilder.Append(AddBracketsToSqlExpressionIfNeccessary(sqlExpression));
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// The gate is checked first; if it passes, an empty expression can still cancel in the
        /// single-expression overload.
        /// </summary>
        public IFilterBuilder In(string fieldName, string sqlExpression, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                In(fieldName, sqlExpression);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// A null query builder becomes an empty string, which the string overload turns into a
        /// cancel. Otherwise the builder's ToString text is used as a subquery.
        /// </summary>
        public IFilterBuilder In(string fieldName, IQueryBuilder queryBuilder)
        {
            return In(fieldName, queryBuilder?.ToString() ?? string.Empty);
        }

        public IFilterBuilder In(string fieldName, IQueryBuilder queryBuilder, AppendIf appendCondition, object param)
        {
            return In(fieldName, queryBuilder?.ToString() ?? string.Empty, appendCondition, param);
        }

        /// <summary>
        /// Same as the array form of In, but with NOT IN.
        /// </summary>
        public IFilterBuilder NotIn(string fieldName, object[] values)
        {
            object[] vals = sqlFilterBuilder.FieldValueConverter.ConvertValues(values, false);

            sqlFilterBuilder.Append(fieldName);
            sqlFilterBuilder.Append(" NOT IN (");
            sqlFilterBuilder.Append(string.Join(", ", Array.ConvertAll<object, string>(vals, item => item.ToString())));
            sqlFilterBuilder.Append(")");

            return sqlFilterBuilder;
        }
        public IFilterBuilder NotIn(string fieldName, object[] values, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                NotIn(fieldName, values);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// Same empty-text rule and bracket handling as the string form of In, but with NOT IN.
        /// </summary>
        public IFilterBuilder NotIn(string fieldName, string sqlExpression)
        {
            if (!string.IsNullOrEmpty(sqlExpression))
            {
                sqlFilterBuilder.Append(fieldName);
                sqlFilterBuilder.Append(" NOT IN ");
                sqlFilterBuilder.Append(AddBracketsToSqlExpressionIfNeccessary(sqlExpression));
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        public IFilterBuilder NotIn(string fieldName, string sqlExpression, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                NotIn(fieldName, sqlExpression);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// A null query builder becomes an empty string and cancels in the string overload.
        /// </summary>
        public IFilterBuilder NotIn(string fieldName, IQueryBuilder queryBuilder)
        {
            return NotIn(fieldName, queryBuilder?.ToString() ?? string.Empty);
        }

        public IFilterBuilder NotIn(string fieldName, IQueryBuilder queryBuilder, AppendIf appendCondition, object param)
        {
            return NotIn(fieldName, queryBuilder?.ToString() ?? string.Empty, appendCondition, param);
        }

        /// <summary>
        /// Adds arbitrary SQL text through AddFilterBuilder, which parenthesises it and cancels
        /// when it is empty.
        /// </summary>
        public IFilterBuilder Condition(string sqlExpression)
        {
            return AddFilterBuilder(sqlExpression);
        }

        /// <summary>
        /// Appends nothing and simply returns the builder.
        /// </summary>
        public IFilterBuilder Condition()
        {
            return sqlFilterBuilder;
        }

        public IFilterBuilder Condition(string sqlExpression, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                Condition(sqlExpression);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// A nested builder is embedded by its ToString text. Null cancels here, and a builder
        /// whose text is empty cancels inside AddFilterBuilder.
        /// </summary>
        public IFilterBuilder Condition(IFilterBuilder filterBuilder)
        {
            if (filterBuilder == null)
            {
                sqlFilterBuilder.Cancel();
                return sqlFilterBuilder;
            }

            return AddFilterBuilder(filterBuilder.ToString());
        }

        public IFilterBuilder Condition(IFilterBuilder filterBuilderParam, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                Condition(filterBuilderParam);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// Prefixes the nested builder's text with NOT. The wrapping makes NOT apply to the whole
        /// nested filter, so "a = 1 OR b = 2" becomes "NOT (a = 1 OR b = 2)".
        /// </summary>
        public IFilterBuilder NotCondition(IFilterBuilder filterBuilder)
        {
            if (filterBuilder == null)
            {
                sqlFilterBuilder.Cancel();
                return sqlFilterBuilder;
            }

            return AddFilterBuilder(filterBuilder.ToString(), true);
        }

        public IFilterBuilder NotCondition(IFilterBuilder filterBuilderParam, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                NotCondition(filterBuilderParam);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// Shared by Condition and NotCondition. Null or empty text cancels. Otherwise an optional
        /// "NOT " comes first, then the text, which is appended as is when the regex sees it
        /// already parenthesised and wrapped in '(' and ')' otherwise.
        /// </summary>
        private IFilterBuilder AddFilterBuilder(string sqlFilterToAdd, bool negate = false)
        {
            if (!string.IsNullOrEmpty(sqlFilterToAdd))
            {
                if (negate)
                    sqlFilterBuilder.Append("NOT ");

                // For example, "(x = 1)" is kept as it is, while "x = 1 AND y = 2" becomes "(x = 1
                // AND y = 2)".
                if (MsSqlFilterCondition.nonWrappedWithParentheses.IsMatch(sqlFilterToAdd))
                {
                    sqlFilterBuilder.Append(sqlFilterToAdd);
                }
                else
                {
                    sqlFilterBuilder.Append("(" + sqlFilterToAdd + ")");
                }
            }
            else
            {
                sqlFilterBuilder.Cancel();
                return sqlFilterBuilder;
            }

            return sqlFilterBuilder;
        }

        /// <summary>
        /// Metoda dodaje do filtrowania pola, których zakres wartości jest zdefiniowany w dwóch parametrach _min i _max zawierających wartości typu decimal.
        /// </summary>
        /// <param name="_sqlExpression">Nazwa pola lub wyrażenie SQL.</param>
        /// <param name="_min">Wartość typu decimal oznaczająca dolną granicę dodawanego zakresu.</param>
        /// <param name="_max">Wartość typu decimal oznaczająca górną granicę dodawanego zakresu.</param>
        /// <returns>Obiekt klasy MsSqlFilterBuilder z dodanym warunkiem filtra SQL</returns>
        public IFilterBuilder AppendDecimalRangeCondition(string _sqlExpression, decimal _min, decimal _max)
        {
            // If both bounds are 0, nothing is filtered and the condition is cancelled. A bound of
            // 0 means "no bound" on that side, so a range such as 0 to 10 appends only the upper
            // limit and never "&gt;= 0".
            if (_min == 0 && _max == 0 || !sqlExpressionIsValid(_sqlExpression))
            {
                sqlFilterBuilder.Cancel();
            }
            else
            {
                // Invariant culture fixes '.' as the decimal separator, so 12.5 becomes "12.5"
                // whatever the current thread culture is.
                CultureInfo provider = CultureInfo.InvariantCulture;

                if (_min != 0)
                {
                    // Each bound is added as its own comparison, joined through the builder's And.
                    // With min 5 and max 0, only the ">=" comparison against "5" is appended.
                    sqlFilterBuilder.And.GreaterOrEqual(_sqlExpression, Convert.ToString(_min, provider));
                }
                if (_max != 0)
                {
                    sqlFilterBuilder.And.LesserOrEqual(_sqlExpression, Convert.ToString(_max, provider));
                }
            }

            return sqlFilterBuilder;
        }

        /// <summary>
        /// Metoda dodaje do filtrowania pola, których zakres wartości jest zdefiniowany w dwóch parametrach _min i _max zawierających wartości typu decimal.
        /// </summary>
        /// <param name="_columnName">Nazwa pola.</param>
        /// <param name="_min">Wartość typu decimal oznaczająca dolną granicę dodawanego zakresu.</param>
        /// <param name="_max">Wartość typu decimal oznaczająca górną granicę dodawanego zakresu.</param>
        /// <param name="appendCondition">Sposób niezbędny do dodania do filtra</param>
        /// <param name="param">Warunek sprawdzenia parametru</param>
        /// <returns>Obiekt klasy MsSqlFilterBuilder z dodanym warunkiem filtra SQL</returns>
        public IFilterBuilder AppendDecimalRangeCondition(string _columnName, decimal _min, decimal _max, AppendIf appendCondition, object param)
        {
            // The gate is param. If it passes, the zero-bound and apostrophe rules of the plain
            // overload still apply.
            if (Check(appendCondition, param))
            {
                AppendDecimalRangeCondition(_columnName, _min, _max);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// Metoda dodaje warunki identyfikujące pola tabeli którego prefixem jest '_tablePrefix' wskazujące na podmiot o typie '_podmiot'
        /// </summary>
        /// <param name="_podmiot">Obiekt zawierający dane podmiotu.</param>
        /// <param name="_tablePrefix">Prefix identyfikujący pola tablicy.</param>
        /// <returns>Obiekt klasy MsSqlFilterBuilder z dodanym warunkiem filtra SQL</returns>
        public IFilterBuilder AppendCustomerCondition(IPodmiot _podmiot, string _tablePrefix)
        {
            // A null subject, or a prefix containing an apostrophe, cancels. Otherwise the column
            // names are built by appending "_PodmiotTyp" and "_PodmiotID" to the prefix.
            if (_podmiot == null || !sqlExpressionIsValid(_tablePrefix))
            {
                sqlFilterBuilder.Cancel();
            }
            else
            {
                int podmiotType = _podmiot.PodmiotTyp;
                int podmiotID = _podmiot.SrcID;
                // A Wspolnik subject is filtered by the Pracownik type code. The remapped value is
                // also what the branch below tests.
                if (podmiotType == (int)PodmiotType.Wspolnik) podmiotType = (int)PodmiotType.Pracownik;
                sqlFilterBuilder.And.Equals(_tablePrefix + "_PodmiotTyp", podmiotType);

                if (podmiotType == (int)PodmiotType.Kontrahent)
                {
                    // For Kontrahent, the ID column is matched against every Knt_KntID in
                    // CDN.Kontrahenci whose Knt_GlID equals the subject's SrcID. With prefix X and
                    // SrcID 15 this gives "X_PodmiotID IN (SELECT Knt_KntID FROM CDN.Kontrahenci
                    // WHERE Knt_GlID = 15)".
                    sqlFilterBuilder.And.Condition(string.Format(@"{0}_PodmiotID IN (SELECT Knt_KntID FROM CDN.Kontrahenci WHERE Knt_GlID = {1})", _tablePrefix, podmiotID));
                }
                else
                {
                    // Every other type compares the ID column directly with SrcID.
                    sqlFilterBuilder.And.Equals(_tablePrefix + "_PodmiotID", podmiotID);
                }
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// Metoda dodaje warunki identyfikujące pola tabeli którego prefixem jest '_tablePrefix' wskazujące na podmiot o typie '_podmiot' z warunkiem
        /// </summary>
        /// <param name="_podmiot">Obiekt zawierający dane podmiotu.</param>
        /// <param name="_tablePrefix">Prefix identyfikujący pola tablicy.</param>
        /// <param name="appendCondition">Sposób niezbędny do dodania do filtra</param>
        /// <param name="param">Warunek sprawdzenia parametru</param>
        /// <returns>Obiekt klasy MsSqlFilterBuilder z dodanym warunkiem filtra SQL</returns>
        public IFilterBuilder AppendCustomerCondition(IPodmiot _podmiot, string _tablePrefix, AppendIf appendCondition, object param)
        {
            // The gate is param. If it passes, a null subject or an invalid prefix still cancels
            // in the plain overload.
            if (Check(appendCondition, param))
            {
                AppendCustomerCondition(_podmiot, _tablePrefix);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// A currency with CzySystemowa == 1 is matched by an empty symbol, and any other currency
        /// by its Symbol. The prefix is optional: "X" gives column "X_Waluta", while null or empty
        /// gives "Waluta".
        /// </summary>
        public IFilterBuilder AppendCurrencyCondition(IWaluta _waluta, string _tablePrefix = null)
        {
            if (_waluta == null || !sqlExpressionIsValid(_tablePrefix))
            {
                sqlFilterBuilder.Cancel();
            }
            else
            {
                string symbol = _waluta.CzySystemowa == 1 ? string.Empty : _waluta.Symbol;
                var _tablePrefixDbFormat = !string.IsNullOrEmpty(_tablePrefix) ? _tablePrefix + "_" : string.Empty;
                sqlFilterBuilder.And.Equals(_tablePrefixDbFormat + "Waluta", symbol);
            }

            return sqlFilterBuilder;
        }

        /// <summary>
        /// The gate is param; the plain overload then applies its own null and prefix checks.
        /// </summary>
        public IFilterBuilder AppendCurrencyCondition(IWaluta _waluta, string _tablePrefix, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                AppendCurrencyCondition(_waluta, _tablePrefix);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// Only a null symbol cancels; an empty symbol is compared as given.
        /// </summary>
        public IFilterBuilder AppendCurrencyCondition(string _walutaSymbol, string _tablePrefix = null)
        {
            if (_walutaSymbol == null ||
                !sqlExpressionIsValid(_tablePrefix))
            {
                sqlFilterBuilder.Cancel();
            }
            else
            {
                var _tablePrefixDbFormat = !string.IsNullOrEmpty(_tablePrefix) ? _tablePrefix + "_" : string.Empty;
                sqlFilterBuilder.And.Equals(_tablePrefixDbFormat + "Waluta", _walutaSymbol);
            }

            return sqlFilterBuilder;
        }

        public IFilterBuilder AppendCurrencyCondition(string _walutaSymbol, string _tablePrefix, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                AppendCurrencyCondition(_walutaSymbol, _tablePrefix);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// Excludes rows whose type column holds 3 or 4, using NOT IN. A prefix containing an
        /// apostrophe cancels instead.
        /// </summary>
        public IFilterBuilder AppendNotEmployeeCondition(string _tablePrefix)
        {
            if (!sqlExpressionIsValid(_tablePrefix))
            {
                sqlFilterBuilder.Cancel();
            }
            else
            {
                sqlFilterBuilder.And.NotIn(_tablePrefix + "_PodmiotTyp", new object[] { 3, 4 });
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// The gate is param; the prefix check still runs in the plain overload.
        /// </summary>
        public IFilterBuilder AppendNotEmployeeCondition(string _tablePrefix, AppendIf appendCondition, object param)
        {
            if (Check(appendCondition, param))
            {
                AppendNotEmployeeCondition(_tablePrefix);
            }
            else
            {
                sqlFilterBuilder.Cancel();
            }
            return sqlFilterBuilder;
        }

        /// <summary>
        /// Exposes the builder's Cancel directly, for callers that decide for themselves to drop
        /// the condition.
        /// </summary>
        public IFilterBuilder Cancel()
        {
            sqlFilterBuilder.Cancel();
            return sqlFilterBuilder;
        }

        #endregion IFilterCondition Members

        /// <summary>
        /// Booleans are written as the literals 1 and 0 without going through the converter.
        /// </summary>
        private IFilterBuilder SimpleBoolCondition(string fieldName, bool value)
        {
            sqlFilterBuilder.Append(fieldName);
            sqlFilterBuilder.Append(" = ");
            sqlFilterBuilder.Append(value ? "1" : "0");

            return sqlFilterBuilder;
        }

        /// <summary>
        /// DBNull.Value is checked with Equals, so values read from data rows also count as null.
        /// </summary>
        private bool IsNullOrDBNull(object _value)
        {
            return _value == null || _value.Equals(DBNull.Value);
        }

        /// <summary>
        /// Decides whether a conditional overload appends. IsTrue and IsFalse unbox param as bool,
        /// so param must be a boxed bool or the cast throws. NotEmpty passes for any non-null param
        /// whose ToString is not empty, so 0 and false both pass. Any other AppendIf value returns
        /// false, and the caller cancels.
        /// </summary>
        private bool Check(AppendIf appendIf, object param)
        {
            switch (appendIf)
            {
                case AppendIf.IsTrue:
                    return (bool)param;
                case AppendIf.IsFalse:
                    return !(bool)param;
                case AppendIf.NotEmpty:
                    return param != null && !string.IsNullOrEmpty(param.ToString());
            }

            return false;
        }

        /// <summary>
        /// Only the trimmed copy is tested. When it starts with '(' and ends with ')', the original
        /// string, including any surrounding spaces, is returned; otherwise "SELECT 1" becomes
        /// "(SELECT 1)".
        /// </summary>
        private string AddBracketsToSqlExpressionIfNeccessary(string sqlExpression)
        {
            string sqlTrimmed = sqlExpression.Trim();

            if (sqlTrimmed.StartsWith("(") && sqlTrimmed.EndsWith(")"))
            {
                return sqlExpression;
            }
            else
            {
                return ("(" + sqlExpression + ")");
            }
        }

        /// <summary>
        /// Returns false only for text containing a single quote. Null and empty both pass, which
        /// is what lets the optional prefix of AppendCurrencyCondition be null.
        /// </summary>
        private bool sqlExpressionIsValid(string _sqlExpression)
        {
            if (_sqlExpression != null && _sqlExpression.Contains("'"))
            {
                return false;
            }

            return true;
        }
    }
}
