namespace Optima.Common.View.WinForms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    using CriteriaStringConversion;

    using DevExpress.Data.Filtering;

    using log4net;

    using Optima.Common.DataAccess.DataBase;
    using Optima.Common.Helpers;

    public class DevExFilterConverterOptions
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool useDataExpressionSyntax;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IDictionary<string, string> fieldAliases;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICollection<string> noNullFields;

        public bool UseDataExpressionSyntax
        {
            get => useDataExpressionSyntax;
            set => useDataExpressionSyntax = value;
        }

        public IDictionary<string, string> FieldAliases
        {
            get => fieldAliases;
            set => fieldAliases = value;
        }

        public ICollection<string> NoNullFields
        {
            get => noNullFields;
            set => noNullFields = value;
        }
    }

    [Localizable(false)]
    public static class DevExFilterConverter
    {
        private static readonly DevExFilterConverterOptions DefaultDevExFilterConverterOptions = new DevExFilterConverterOptions();

        private static readonly ILog Log = LogManager.GetLogger(typeof(DevExFilterConverter));

        /// <summary>
        /// Wildcard and bracket characters are wrapped in brackets so a LIKE pattern matches them
        /// literally, e.g. "50%" becomes "50[%]".
        /// </summary>
        private static string PrepareValueStringForLikeFilter(string filter)
        {
            StringBuilder filterStringBuilder = new StringBuilder(filter.Length);
            foreach (char character in filter)
            {
                switch (character)
                {
                    case '%':
                    case '*':
                    case '[':
                    case ']':
                        filterStringBuilder.Append('[').Append(character).Append(']');
                        break;
                    default:
                        filterStringBuilder.Append(character);
                        break;
                }
            }
            return filterStringBuilder.ToString();
        }

        private static string SerializeOperand(CriteriaOperator operand, Type propType, bool useCriteriaOperators, bool useDataExpressionSyntax)
        {
            return SerializeOperand(operand, propType, useCriteriaOperators, useDataExpressionSyntax, out bool _);
        }

        /// <summary>
        /// badComparisonToNumericType is set only when useDevExOptions is on and a numeric column's
        /// text can't be parsed as a decimal.
        /// </summary>
        private static string SerializeOperand(CriteriaOperator operand, Type propType, bool useCriteriaOperators, bool useDataExpressionSyntax, out bool badComparisonToNumericType, bool useDevExOptions = false)
        {
            badComparisonToNumericType = false;
            // A null operand serializes to an empty string.
            if (operand == null) return string.Empty;
            string result = SerializeOperand(operand);
            string sourceResult = result;
            if (operand is OperandValue operandValue)
            {
                Type valueType = operandValue.Value?.GetType();
                if (propType == typeof(DateTime))
                {
                    StringBuilder sb = new StringBuilder(result);
                    // Date literals come out between # marks, and these become single quotes for
                    // CONVERT.
                    if (result.StartsWith("#") && result.EndsWith("#"))
                    {
                        sb[0] = '\'';
                        sb[sb.Length - 1] = '\'';
                    }
                    // Criteria-language cast here, SQL Server CONVERT with style 120 (yyyy-mm-dd
                    // hh:mi:ss) otherwise.
                    if (useCriteriaOperators)
                    {
                        sb.Insert(0, "CONVERT(");
                        sb.Append(", System.DateTime)");
                    }
                    else
                    {
                        sb.Insert(0, "CONVERT(DATETIME, ");
                        sb.Append(" , 120)");
                    }

                    result = sb.ToString();
                }
                else if (CommonExtensions.In(propType, new Type[] { typeof(float), typeof(double), typeof(decimal) }) && (valueType == null || valueType == typeof(string)))
                {
                    // Quotes stay in data-expression syntax. A bare '' (length 2) is left as is.
                    if (!useDataExpressionSyntax && result.Length > 2 && result.StartsWith("'") && result.EndsWith("'"))
                    {
                        result = result.Substring(1, result.Length - 2);
                    }

                    var cultureInfoCurrentCulture = CultureInfo.CurrentCulture.NumberFormat;
                    var cultureInfoInvariantCulture = CultureInfo.InvariantCulture.NumberFormat;
                    // The invariant point is removed first, since in such cultures it isn't the
                    // decimal mark, and only then is the local mark turned into a point. With a
                    // comma decimal and space grouping, "1 234,5" ends as "1234.5".
                    if (cultureInfoCurrentCulture.NumberDecimalSeparator != cultureInfoInvariantCulture.NumberDecimalSeparator)
                    {
                        result = result.Replace(cultureInfoInvariantCulture.NumberDecimalSeparator, string.Empty);
                        result = result.Replace(cultureInfoCurrentCulture.NumberDecimalSeparator, cultureInfoInvariantCulture.NumberDecimalSeparator);
                    }

                    result = result.Replace(cultureInfoCurrentCulture.NumberGroupSeparator, string.Empty);
                    result = result.Replace(cultureInfoCurrentCulture.NegativeSign, cultureInfoInvariantCulture.NegativeSign);
                    result = result.Replace(cultureInfoCurrentCulture.PositiveSign, cultureInfoInvariantCulture.PositiveSign);

                    result = Optima.Common.Helpers.StringHelper.RemoveWhitespace(result);

                    if (useDevExOptions)
                    {
                        // NumberStyles.Any also accepts exponents such as "1.5E3". Unparsable text
                        // is returned without the CONVERT wrapper, flagged and logged.
                        if (decimal.TryParse(result, NumberStyles.Any, CultureInfo.InvariantCulture, out _))
                        {
                            result = ConvertScientificNotationToNumber(result, cultureInfoInvariantCulture.NumberDecimalSeparator);
                        }
                        else
                        {
                            badComparisonToNumericType = true;
                            Log.Warn($"{sourceResult} is not a valid numeric value");
                        }
                    }
                }
            }

            return result;
        }

        private static string SerializeOperand(CriteriaOperator operand)
        {
            return BracketlessCriteriaToString.Convert(operand);
        }
        

        private static string ConvertScientificNotationToNumber(string result, string decimalSeparator)
        {
            // 38 is the largest precision SQL Server's DECIMAL allows.
            int maxLength = 38;
            int decimalSeparatorIndex = result.LastIndexOf(decimalSeparator, StringComparison.InvariantCulture);
            // Scale is the number of characters after the last separator, capped at 38, and 0
            // without a separator. "12.345" gives CONVERT(DECIMAL(38, 3), '12.345').
            int scaleForDecimal = decimalSeparatorIndex < 0 ? 0 : Math.Min(Math.Max((result.Length - decimalSeparatorIndex - 1), 0), maxLength);
            return string.Format("CONVERT(DECIMAL({0}, {1}), '{2}')", maxLength, scaleForDecimal, result);
        }
    }
}
