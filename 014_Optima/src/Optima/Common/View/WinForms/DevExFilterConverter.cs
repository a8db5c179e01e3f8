/*
 * Turns a DevExpress filter criteria tree into the text of an SQL WHERE clause. The public
 * overloads build a map from property names to types plus optional settings, then a builder that
 * lives for one call walks the tree recursively. Groups, comparisons, IN, BETWEEN, unary operators
 * and string functions each become one SQL fragment, and every property name goes through the
 * alias lookup. Literal values go through SerializeOperand, which wraps dates in CONVERT and turns
 * culture-formatted numeric text into invariant decimals. Nodes the builder doesn't map fall back
 * to BracketlessCriteriaToString, and a null tree or an empty group yields an empty string.
 */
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

    /// <summary>
    /// Settings read by the builder; each may stay unset. Null aliases leave property names as the
    /// field names, and null NoNullFields makes every &lt;&gt; comparison also admit NULL.
    /// </summary>
    public class DevExFilterConverterOptions
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool useDataExpressionSyntax;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IDictionary<string, string> fieldAliases;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICollection<string> noNullFields;

        /// <summary>
        /// When false, quoted text compared with a float, double or decimal field loses its
        /// surrounding quotes before it is normalized; when true the quotes stay.
        /// </summary>
        public bool UseDataExpressionSyntax
        {
            get => useDataExpressionSyntax;
            set => useDataExpressionSyntax = value;
        }

        /// <summary>
        /// Property names mapped to the SQL text emitted in their place, such as a column
        /// definition; lookups follow the dictionary's own comparer.
        /// </summary>
        public IDictionary<string, string> FieldAliases
        {
            get => fieldAliases;
            set => fieldAliases = value;
        }

        /// <summary>
        /// Property names whose &lt;&gt; comparison is emitted bare, without the added "OR field IS
        /// NULL".
        /// </summary>
        public ICollection<string> NoNullFields
        {
            get => noNullFields;
            set => noNullFields = value;
        }
    }

    [Localizable(false)]
    public static class DevExFilterConverter
    {
        /// <summary>
        /// Shared instance used when callers pass null options, so there are no aliases, no
        /// NoNullFields and quotes are stripped.
        /// </summary>
        private static readonly DevExFilterConverterOptions DefaultDevExFilterConverterOptions = new DevExFilterConverterOptions();

        private static readonly ILog Log = LogManager.GetLogger(typeof(DevExFilterConverter));

        // The public entry points (GetWhereClauseWithFieldTypes, GetWhereClauseWithColumns) were missing from the first
        // commit; written from their callers (grids, tree lists, filter builder, DevExFilterParser) around the helpers
        // below: the criteria become an SQL WHERE clause, properties as field names (or their FieldAliases), values
        // serialized for the property's type, Contains/StartsWith/EndsWith as LIKE. Empty criteria give an empty clause.

        public static string GetWhereClauseWithColumns(CriteriaOperator criteria, IEnumerable<ColumnInfo> columns)
        {
            // Case-insensitive, so a criteria property "price" still finds the column "Price" and
            // its type.
            var fieldTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
            var options = new DevExFilterConverterOptions { FieldAliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) };
            // Null columns give an empty type map; for duplicate names the later column overwrites
            // the earlier one.
            foreach (ColumnInfo column in columns ?? Enumerable.Empty<ColumnInfo>())
            {
                // SerializeOperand compares this type exactly with DateTime, float, double and
                // decimal, so the stored value decides whether date or number conversion applies.
                fieldTypes[column.Name] = column.Type.NotNullType;
                // A column with a definition is filtered by that SQL expression.
                if (!string.IsNullOrEmpty(column.DefinitionSerializable))
                    options.FieldAliases[column.Name] = column.DefinitionSerializable;
            }
            return GetWhereClauseWithFieldTypes(criteria, fieldTypes, options);
        }

        public static string GetWhereClauseWithFieldTypes(CriteriaOperator criteria, IDictionary<string, Type> fieldTypes)
        {
            return GetWhereClauseWithFieldTypes(criteria, fieldTypes, null);
        }

        public static string GetWhereClauseWithFieldTypes(CriteriaOperator criteria, IDictionary<string, Type> fieldTypes, DevExFilterConverterOptions options)
        {
            if (ReferenceEquals(criteria, null))
                return string.Empty;
            // A fresh builder per call, so the types and options are fixed for the whole walk.
            return new SqlWhereBuilder(fieldTypes, options ?? DefaultDevExFilterConverterOptions).Build(criteria);
        }

        /// <summary>
        /// Recursive walker in which each node type maps to one SQL fragment; the field type map
        /// gives the type used to serialize a literal that stands beside a property.
        /// </summary>
        private sealed class SqlWhereBuilder
        {
            private readonly IDictionary<string, Type> fieldTypes;
            private readonly DevExFilterConverterOptions options;

            public SqlWhereBuilder(IDictionary<string, Type> fieldTypes, DevExFilterConverterOptions options)
            {
                // With no map, no property has a known type, so literals get neither date nor
                // number conversion.
                this.fieldTypes = fieldTypes ?? new Dictionary<string, Type>();
                this.options = options;
            }

            public string Build(CriteriaOperator op)
            {
                switch (op)
                {
                    case null:
                        return string.Empty;
                    case GroupOperator group:
                        // Operands that yield nothing are dropped so no operator is left dangling;
                        // And(A, null, B) gives "(A AND B)".
                        var parts = group.Operands.Select(Build).Where(p => p.Length > 0).ToList();
                        if (parts.Count == 0)
                            return string.Empty;
                        // A single part comes back without parentheses; any group type other than
                        // And is joined with OR.
                        return parts.Count == 1 ? parts[0] : "(" + string.Join(group.OperatorType == GroupOperatorType.And ? " AND " : " OR ", parts) + ")";
                    case BinaryOperator binary:
                        return Binary(binary);
                    case UnaryOperator unary:
                        // Unary operators not listed below, such as Plus, return the operand
                        // unchanged.
                        string operand = Build(unary.Operand);
                        switch (unary.OperatorType)
                        {
                            case UnaryOperatorType.Not: return "NOT (" + operand + ")";
                            case UnaryOperatorType.IsNull: return operand + " IS NULL";
                            case UnaryOperatorType.Minus: return "-" + operand;
                            case UnaryOperatorType.BitwiseNot: return "~" + operand;
                            default: return operand;
                        }
                    case InOperator inOperator:
                        // List values are serialized with the left property's type, so a date
                        // column gets each entry wrapped in CONVERT.
                        Type inType = TypeOf(inOperator.LeftOperand);
                        return Build(inOperator.LeftOperand) + " IN (" + string.Join(", ", inOperator.Operands.Select(o => Value(o, inType))) + ")";
                    case BetweenOperator between:
                        Type betweenType = TypeOf(between.TestExpression);
                        // Both bounds take the tested property's type.
                        return Build(between.TestExpression) + " BETWEEN " + Value(between.BeginExpression, betweenType) + " AND " + Value(between.EndExpression, betweenType);
                    case FunctionOperator function:
                        return Function(function);
                    case OperandProperty property:
                        return Field(property.PropertyName);
                    // A standalone literal has no property beside it, so it is serialized with no
                    // type.
                    case OperandValue value:
                        return Value(value, null);
                    default:
                        return SerializeOperand(op);
                }
            }

            /// <summary>
            /// The left side is built first; a literal on the right is serialized with the left
            /// property's type, while any other right side, such as another property, is built
            /// recursively.
            /// </summary>
            private string Binary(BinaryOperator binary)
            {
                string field = Build(binary.LeftOperand);
                var right = binary.RightOperand as OperandValue;
                // A null literal becomes IS NULL or IS NOT NULL, because "= NULL" is never true in
                // SQL.
                if (right != null && right.Value == null && binary.OperatorType == BinaryOperatorType.Equal)
                    return field + " IS NULL";
                if (right != null && right.Value == null && binary.OperatorType == BinaryOperatorType.NotEqual)
                    return field + " IS NOT NULL";
                bool badNumber = false;
                // The trailing true turns on numeric parsing, which sets badNumber when the text
                // isn't a number.
                string value = right != null
                    ? SerializeOperand(right, TypeOf(binary.LeftOperand), false, options.UseDataExpressionSyntax, out badNumber, true)
                    : Build(binary.RightOperand);
                if (right != null && badNumber)
                    // Text that is no number never equals a numeric column.
                    return "1 = 0";
                switch (binary.OperatorType)
                {
                    case BinaryOperatorType.Equal: return field + " = " + value;
                    case BinaryOperatorType.NotEqual:
                        // SQL leaves NULLs out of <>; a field that can hold NULL keeps them.
                        bool noNull = options.NoNullFields != null && binary.LeftOperand is OperandProperty p && options.NoNullFields.Contains(p.PropertyName);
                        return noNull ? field + " <> " + value : "(" + field + " <> " + value + " OR " + field + " IS NULL)";
                    case BinaryOperatorType.Greater: return field + " > " + value;
                    case BinaryOperatorType.Less: return field + " < " + value;
                    case BinaryOperatorType.LessOrEqual: return field + " <= " + value;
                    case BinaryOperatorType.GreaterOrEqual: return field + " >= " + value;
                    case BinaryOperatorType.Like: return field + " LIKE " + value;
                    case BinaryOperatorType.BitwiseAnd: return field + " & " + value;
                    case BinaryOperatorType.BitwiseOr: return field + " | " + value;
                    case BinaryOperatorType.BitwiseXor: return field + " ^ " + value;
                    case BinaryOperatorType.Divide: return field + " / " + value;
                    case BinaryOperatorType.Modulo: return field + " % " + value;
                    case BinaryOperatorType.Multiply: return field + " * " + value;
                    case BinaryOperatorType.Plus: return field + " + " + value;
                    // Minus and any operator type not listed above come out as subtraction.
                    default: return field + " - " + value;
                }
            }

            /// <summary>
            /// Maps string and null functions to SQL and sends anything else, including Contains
            /// with a non-literal pattern, to the generic serializer.
            /// </summary>
            private string Function(FunctionOperator function)
            {
                var operands = function.Operands;
                switch (function.OperatorType)
                {
                    case FunctionOperatorType.Contains:
                    case FunctionOperatorType.StartsWith:
                    case FunctionOperatorType.EndsWith:
                        var text = operands.Count > 1 ? operands[1] as OperandValue : null;
                        if (text == null)
                            break;
                        // Wildcard characters are bracketed first and quotes doubled after, so
                        // Contains(Name, "50%") becomes Name LIKE '%50[%]%'.
                        string pattern = PrepareValueStringForLikeFilter(Convert.ToString(text.Value, CultureInfo.InvariantCulture) ?? string.Empty).Replace("'", "''");
                        // StartsWith drops the leading %, EndsWith drops the trailing one, and
                        // Contains keeps both.
                        string before = function.OperatorType == FunctionOperatorType.StartsWith ? string.Empty : "%";
                        string after = function.OperatorType == FunctionOperatorType.EndsWith ? string.Empty : "%";
                        return Build(operands[0]) + " LIKE '" + before + pattern + after + "'";
                    case FunctionOperatorType.IsNullOrEmpty:
                        string field = Build(operands[0]);
                        return "(" + field + " IS NULL OR " + field + " = '')";
                    // Only the one-operand form is handled here; other operand counts fall
                    // through.
                    case FunctionOperatorType.IsNull when operands.Count == 1:
                        return Build(operands[0]) + " IS NULL";
                }
                return SerializeOperand(function);
            }

            /// <summary>
            /// The alias replaces the name whole; without one the property name is emitted as it
            /// stands.
            /// </summary>
            private string Field(string propertyName)
            {
                string alias;
                return options.FieldAliases != null && options.FieldAliases.TryGetValue(propertyName, out alias) ? alias : propertyName;
            }

            /// <summary>
            /// Only a plain property with an entry in the map has a type; functions, values and
            /// unknown names give null, which turns off date and number handling.
            /// </summary>
            private Type TypeOf(CriteriaOperator op)
            {
                Type type;
                return op is OperandProperty property && fieldTypes.TryGetValue(property.PropertyName, out type) ? type : null;
            }

            private string Value(CriteriaOperator op, Type propType)
            {
                // Literals are serialized with the type but without numeric validation; anything
                // else is built recursively.
                return op is OperandValue ? SerializeOperand(op, propType, false, options.UseDataExpressionSyntax) : Build(op);
            }
        }

        /// <summary>
        /// Wraps %, *, [ and ] in brackets so LIKE reads them as plain characters; "a[b" becomes
        /// "a[[]b".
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
            // Discards the flag; numeric parsing is off on this path.
            return SerializeOperand(operand, propType, useCriteriaOperators, useDataExpressionSyntax, out bool _);
        }

        /// <summary>
        /// Starts from the generic text, then reshapes it by the target property's type;
        /// useDevExOptions adds decimal parsing and sets the flag on failure.
        /// </summary>
        private static string SerializeOperand(CriteriaOperator operand, Type propType, bool useCriteriaOperators, bool useDataExpressionSyntax, out bool badComparisonToNumericType, bool useDevExOptions = false)
        {
            badComparisonToNumericType = false;
            if (operand == null) return string.Empty;
            string result = SerializeOperand(operand);
            string sourceResult = result;
            if (operand is OperandValue operandValue)
            {
                Type valueType = operandValue.Value?.GetType();
                // A value wrapped in # marks has them turned into quotes, then is wrapped either
                // in criteria syntax CONVERT(..., System.DateTime) or in SQL CONVERT(DATETIME,
                // ..., 120).
                if (propType == typeof(DateTime))
                {
                    StringBuilder sb = new StringBuilder(result);
                    if (result.StartsWith("#") && result.EndsWith("#"))
                    {
                        sb[0] = '\'';
                        sb[sb.Length - 1] = '\'';
                    }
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
                    // Stripping needs at least one character between the quotes, so '' is left as
                    // it is.
                    if (!useDataExpressionSyntax && result.Length > 2 && result.StartsWith("'") && result.EndsWith("'"))
                    {
                        result = result.Substring(1, result.Length - 2);
                    }

                    var cultureInfoCurrentCulture = CultureInfo.CurrentCulture.NumberFormat;
                    var cultureInfoInvariantCulture = CultureInfo.InvariantCulture.NumberFormat;
                    // The local group mark is removed first, then the invariant point, since in
                    // such cultures it isn't the decimal mark, and only then is the local mark
                    // turned into a point. With a comma decimal and space grouping, "1 234,5" ends
                    // as "1234.5".
                    result = result.Replace(cultureInfoCurrentCulture.NumberGroupSeparator, string.Empty);
                    // Only when the local decimal mark isn't a point does that mark get changed to
                    // one.
                    if (cultureInfoCurrentCulture.NumberDecimalSeparator != cultureInfoInvariantCulture.NumberDecimalSeparator)
                    {
                        result = result.Replace(cultureInfoInvariantCulture.NumberDecimalSeparator, string.Empty);
                        result = result.Replace(cultureInfoCurrentCulture.NumberDecimalSeparator, cultureInfoInvariantCulture.NumberDecimalSeparator);
                    }

                    result = result.Replace(cultureInfoCurrentCulture.NegativeSign, cultureInfoInvariantCulture.NegativeSign);
                    result = result.Replace(cultureInfoCurrentCulture.PositiveSign, cultureInfoInvariantCulture.PositiveSign);

                    // Strips any spacing the group-separator removal left behind.
                    result = Optima.Common.Helpers.StringHelper.RemoveWhitespace(result);

                    if (useDevExOptions)
                    {
                        // On success the text is re-emitted as a typed decimal literal. On failure
                        // the original text is logged and the flag set, and Binary then emits "1 =
                        // 0".
                        if (decimal.TryParse(result, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal parsedValue))
                        {
                            result = ConvertScientificNotationToNumber(parsedValue.ToString(CultureInfo.InvariantCulture), cultureInfoInvariantCulture.NumberDecimalSeparator);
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
            // All serialization starts from this text and only SerializeOperand reshapes it
            // further.
            return BracketlessCriteriaToString.Convert(operand);
        }
        

        /// <summary>
        /// The scale is the count of digits after the last separator, capped at 38: "12.345" has
        /// the separator at index 2 and length 6, giving CONVERT(DECIMAL(38, 3), '12.345'), while
        /// "7" gets scale 0.
        /// </summary>
        private static string ConvertScientificNotationToNumber(string result, string decimalSeparator)
        {
            int maxLength = 38;
            int decimalSeparatorIndex = result.LastIndexOf(decimalSeparator, StringComparison.InvariantCulture);
            int scaleForDecimal = decimalSeparatorIndex < 0 ? 0 : Math.Min(Math.Max((result.Length - decimalSeparatorIndex - 1), 0), maxLength);
            return string.Format("CONVERT(DECIMAL({0}, {1}), '{2}')", maxLength, scaleForDecimal, result);
        }
    }
}
