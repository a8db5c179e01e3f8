/*
 * Generates T-SQL subquery text that shows each record's attribute values as extra grid columns
 * and supplies attribute-specific summaries. For each shown attribute, ManageAttributes registers
 * expressions through AddExpression: a display expression under the field name and a MIN/MAX
 * sort-group expression. Binary attributes also get a comma-separated key list. Subclasses supply
 * the raw value, FROM and WHERE fragments through the virtual hooks. Every attribute expression
 * built stores its column info in visibleAttributes, and summary generation reads it back later.
 * So an attribute's expressions must be built before a summary on it is requested. All values pass
 * through one CASE normalizer that replaces empty values with placeholders and adapts decimal
 * separators.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Optima.Common.DataAccess.Slowniki.Infrastructure;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess
{
    public abstract class ListDataProviderBaseWithAttributesExpressions : ListDataProviderBaseWithSubqueryExpressions, IDataProviderExpressionManager
    {
        /// <summary>
        /// Column info keyed by the name from ConstructName(attributeId). Each expression build
        /// overwrites the entry, so summaries see the latest filter and order settings.
        /// </summary>
        private readonly Dictionary<string, AttributeGridColumnInfo> visibleAttributes;

        protected ListDataProviderBaseWithAttributesExpressions(IDataContext dataContext)
            : this(dataContext, false)
        {
        }

        protected ListDataProviderBaseWithAttributesExpressions(IDataContext dataContext, bool useConfigDatabase)
            : base(dataContext, useConfigDatabase)
        {
            visibleAttributes = new Dictionary<string, AttributeGridColumnInfo>();
        }

        /// <summary>
        /// Registers every shown attribute between BeginSchemaUpdate and EndSchemaUpdate(true), so
        /// all AddExpression calls of the batch fall inside one schema update.
        /// </summary>
        void IDataProviderExpressionManager.ManageAttributes(Dictionary<string, AttributeGridColumnInfo> shownAttributeFieldNames, Dictionary<string, AttributeGridColumnInfo> hiddenAttributeFieldNames)
        {
            BeginSchemaUpdate();
            foreach (var fieldName in shownAttributeFieldNames)
            {
                var filedNameValue = fieldName.Key;
                // The dictionary key is the grid field name. The numeric attribute id is parsed
                // from it and drives every SQL fragment below.
                var attributeId = AttributeConstItems.GetId(filedNameValue);
                var columnInfo = fieldName.Value;
                var attributeExpression = CreateAttributeExpressionField(attributeId, columnInfo);
                // Each attribute yields up to three expressions. The display value goes under its
                // own name and the sort-group value under ConstructFiledNameSortGroupName. Binary
                // attributes add a key list under ConstructBinaryValueName.
                AddExpression(attributeExpression, filedNameValue);
                AddSortGroup(columnInfo, attributeId, filedNameValue);
                AddBinaryAttribute(columnInfo, attributeId, filedNameValue);
            }
            EndSchemaUpdate(true);
        }

        /// <summary>
        /// Rebuilds one attribute's expressions outside a schema-update bracket. The sort-group
        /// expression is rebuilt only when changeFieldNameSortGroup is true. The display expression
        /// and binary key list are always regenerated from the new column info.
        /// </summary>
        void IDataProviderExpressionManager.ChangeExpression(string fieldName, AttributeGridColumnInfo columnInfo, bool changeFieldNameSortGroup)
        {
            var attributeId = AttributeConstItems.GetId(fieldName);
            var attributeExpression = CreateAttributeExpressionField(attributeId, columnInfo);
            AddExpression(attributeExpression, fieldName);
            if ( changeFieldNameSortGroup )
                AddSortGroup(columnInfo, attributeId, fieldName);
            AddBinaryAttribute(columnInfo, attributeId, fieldName);
        }

        /// <summary>
        /// Attribute columns are counted in SQL. CreateSummary yields
        /// SUM(&lt;field&gt;_&lt;(int)Count&gt;) with OriginalAggregateFunction Count, so the outer
        /// query sums the per-record COUNT values built by
        /// CreateAliasedFieldExpressionForAttribute. Other fields use the base count.
        /// </summary>
        public override SummaryExpression GetCustomCountExpression(string fieldName)
        {
            if ( IsAttribute(fieldName) )
                return CreateSummary("SUM", fieldName, AggregationForSummaryExpression.Count);
            return base.GetCustomCountExpression(fieldName);
        }

        /// <summary>
        /// Plain display or summary expression: no replacement select list, and not the binary key
        /// list.
        /// </summary>
        private string CreateAttributeExpressionField(int attributeId, AttributeGridColumnInfo attributeColumnInfo, bool isSummary = false)
        {
            return CreateAttributeExpressionField(attributeId, attributeColumnInfo, string.Empty, false, isSummary);
        }

        [Localizable(false)]
        private string CreateAttributeExpressionFieldForBinaryValue(int attributeId, AttributeGridColumnInfo attributeColumnInfo)
        {
            // Selects each row's binary key cast to text plus a comma, so FOR XML PATH
            // concatenation yields a list such as 12,15, . Passing returnBinaryValue true keeps
            // this expression out of the binary display branch.
            var additionalSelect = $"CAST({GetBinaryAttributeKeyField()} AS NVARCHAR(MAX))+ ','";
            return CreateAttributeExpressionField(attributeId, attributeColumnInfo, additionalSelect, true);
        }

        [Localizable(false)]
        private string CreateAttributeExpressionField(int attributeId, AttributeGridColumnInfo attributeColumnInfo, string additionalSelect, bool returnBinaryValue = false, bool isSummary = false)
        {
            // isBinary is true only for a binary attribute's display column. Its key-list column
            // takes the concatenation path like an ordinary attribute.
            var isBinary = attributeColumnInfo.IsBinaryAttribute && !returnBinaryValue;

            // wymagany typ danych
            var requiredDataType = SqlAttribute.String;
            // Binary display and summaries need the NoSeparators variants, which append no
            // CHAR(10). Ordinary display uses Decimal or String, which append CHAR(10) after each
            // value so concatenated rows come out one per line.
            if (isBinary || isSummary)
            {
                requiredDataType = attributeColumnInfo.IsDigitAttribute ? SqlAttribute.DecimalWithNoStringSeparators : SqlAttribute.StringWithNoSeparators;
            }
            else
            {
                if (attributeColumnInfo.IsDigitAttribute)
                    requiredDataType = SqlAttribute.Decimal;
            }

            // faktyczny typ danych
            var attributeValueType = SqlAttribute.StringWithNoSeparators;
            // This is the type of the stored value itself. It is used for filtering, so conditions
            // compare against the value without the locale separator or CHAR(10) additions.
            if ( attributeColumnInfo.IsDigitAttribute)
                attributeValueType = SqlAttribute.DecimalWithNoStringSeparators;
            else if (attributeColumnInfo.IsDateAttribute)
                attributeValueType = SqlAttribute.DateWithNoStringSeparators;

            var attributeName = AttributeConstItems.ConstructName(attributeId);
            var attributeValue = CreateAttributeExpressionFieldConsideringEmptyValues(attributeId, requiredDataType);
            // Reuses the same CASE text when both types match. For example, a plain decimal
            // display column needs Decimal for display but DecimalWithNoStringSeparators for the
            // filter, so two CASE expressions are built.
            var attributeValueNoTextConversion = attributeValueType == requiredDataType
                ? attributeValue : CreateAttributeExpressionFieldConsideringEmptyValues(attributeId, attributeValueType);

            var orderClause = string.Empty;
            var orderKind = attributeColumnInfo.OrderKind;
            // Registered here so that CreateAliasedFieldExpressionForNonGroupSummary can later
            // find this column's filter by name.
            visibleAttributes[attributeName] = attributeColumnInfo;
            // An explicit direction orders the concatenated values. Decimal attributes are cast to
            // DECIMAL(16, 4) so that 9 sorts before 10, unlike text order. Without a direction the
            // subclass's order field is used, and an empty order field leaves the values
            // unordered.
            if (orderKind == OrderKind.Asc || orderKind == OrderKind.Desc)
            {
                var attributeValueOrder = attributeColumnInfo.IsDecimalAttribute
                    ? "CAST(\r\n" + CreateAttributeExpressionFieldConsideringEmptyValues(attributeId, SqlAttribute.DecimalWithNoStringSeparators) + "\r\nAS DECIMAL(16, 4))"
                    : CreateAttributeExpressionFieldConsideringEmptyValues(attributeId);
                orderClause = "ORDER BY \r\n" + attributeValueOrder + " " + ( orderKind == OrderKind.Asc ? "ASC" : "DESC");
            }
            else
            {
                var attributeOrderField = GetAttributeOrderField();
                if (!string.IsNullOrEmpty(attributeOrderField))
                    orderClause = "ORDER BY " + attributeOrderField;
            }

            // The column filter applies to each attribute row, so only values passing it appear in
            // the cell.
            var condition = CreateConditionFromFilter(attributeColumnInfo, attributeValueNoTextConversion);

            // A non-empty additionalSelect replaces the displayed value, as the binary key list
            // does.
            var additionalSelectExperssion = string.IsNullOrEmpty(additionalSelect)
                ? attributeValue
                : additionalSelect;

            var attributeFrom = CreateAttributeExpressionFrom(attributeId);
            var attributeWhere = CreateAttributeExpressionWhere(attributeId) + " " + condition;

            // Binary display has three cases. With more than one matching row, the first value is
            // shown followed by ',...'. With exactly one row, that value is shown, and with none
            // the scalar subquery yields NULL.
            if (isBinary)
            {
                return $@"(SELECT
(
	CASE WHEN (SELECT COUNT(*) FROM {attributeFrom} WHERE {attributeWhere}) > 1
	THEN (SELECT TOP 1 {additionalSelectExperssion} + ',...' FROM {attributeFrom} WHERE {attributeWhere})
	ELSE (SELECT {additionalSelectExperssion} FROM {attributeFrom} WHERE {attributeWhere})
	END
))";
            }

            var subquerySelectValues = $"AttrVal_{attributeId}";
            var subqueryAlias = $"AttrSubQ_{attributeId}";
            // FOR XML PATH('') joins the selected values of all matching rows into one string, in
            // orderClause order.
            var subquerySelect = $@"(
SELECT  {additionalSelectExperssion}
FROM    {attributeFrom}
WHERE   {attributeWhere} {orderClause}
FOR XML PATH('')
)";
            // Strips the trailing CHAR(10) left by the last value: rows a and b give a+LF+b+LF,
            // and LEFT(..., LEN - 1) returns a+LF+b. Values built without a trailing line feed go
            // through the ELSE branch unchanged.
            return $@"(SELECT 
CASE WHEN {subquerySelectValues} like '%' + CHAR(10) 
THEN LEFT({subquerySelectValues}, LEN({subquerySelectValues}) - 1)
ELSE {subquerySelectValues}
END
FROM (
        Select {subquerySelect} AS {subquerySelectValues}
     ) AS {subqueryAlias}
)";

        }

        /// <summary>
        /// Hook returning the raw SQL expression for one attribute's value. Subclasses override it,
        /// and the base returns an empty string.
        /// </summary>
        [Localizable(false)]
        protected virtual string CreateAttributeExpressionField(int attributeId)
        {
            return string.Empty;
        }

        /// <summary>
        /// Hook for the FROM source holding attribute rows; every attribute subquery references it.
        /// </summary>
        [Localizable(false)]
        protected virtual string CreateAttributeExpressionFrom(int attributeId)
        {
            return string.Empty;
        }

        /// <summary>
        /// Hook for the WHERE text that links attribute rows to the current record. Filter
        /// conditions are appended after it as ' AND (...)', so it has to be a complete predicate
        /// on its own.
        /// </summary>
        [Localizable(false)]
        protected virtual string CreateAttributeExpressionWhere(int attributeId)
        {
            return string.Empty;
        }

        /// <summary>
        /// Hook for the default ORDER BY of concatenated values when the column has no explicit
        /// direction. An empty result means no ORDER BY.
        /// </summary>
        [Localizable(false)]
        protected virtual string GetAttributeOrderField()
        {
            return string.Empty;
        }

        /// <summary>
        /// Hook for the binary attribute key column, which is cast to NVARCHAR(MAX) in the key-list
        /// expression.
        /// </summary>
        [Localizable(false)]
        protected virtual string GetBinaryAttributeKeyField()
        {
            return string.Empty;
        }

        [Localizable(false)]
        protected virtual string GetBinaryAttributeFileNameField()
        {
            return string.Empty;
        }

        [Localizable(false)]
        protected virtual string GetBinaryAttributeValueField()
        {
            return string.Empty;
        }

        [Localizable(false)]
        protected virtual string GetBinaryAttributeExpressionFrom()
        {
            return string.Empty;
        }

        /// <summary>
        /// String-typed form, used for the default value order and for COUNT summaries.
        /// </summary>
        [Localizable(false)]
        protected string CreateAttributeExpressionFieldConsideringEmptyValues(int attributeId)
        {
            return CreateAttributeExpressionFieldConsideringEmptyValues(attributeId, SqlAttribute.String);
        }

        /// <summary>
        /// Mapowanie pustych wartości na "{pusty}" / "0.0000" / DefaultAtrybutyMinValue,
        /// usunięcie CHAR(13), konwersja separatora dziesiętnego.
        /// </summary>
        [Localizable(false)]
        protected string CreateAttributeExpressionFieldConsideringEmptyValues(int attributeId, SqlAttribute attributeType)
        {
            var attributeValue = CreateAttributeExpressionField(attributeId);

            // For Decimal, the SQL value's period is replaced by the current culture's separator,
            // so 12.5000 becomes 12,5000 under a comma culture. The emptiness test below still
            // uses the unreplaced value.
            if (attributeType == SqlAttribute.Decimal)
            {
                attributeValue =
                    "REPLACE(\r\n" + attributeValue + "\r\n, '.','"
                    + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "')";
            }

            var noWhitespaceCharactersAttributeValue = attributeValue;
            // Only the string types strip carriage returns; numeric and date values are left
            // unchanged.
            if (new[] { SqlAttribute.String, SqlAttribute.StringWithNoSeparators }.Contains(attributeType))
            {
                noWhitespaceCharactersAttributeValue =
                    "REPLACE(\r\n" + attributeValue + "\r\n,CHAR(13),'')";
            }

            var emptyValue = new[] { SqlAttribute.String, SqlAttribute.StringWithNoSeparators }.Contains(attributeType)
                ? "{pusty}"
                : "0.0000";

            // The decimal placeholder gets the same culture separator as the values, so empty and
            // filled cells are formatted alike.
            if (attributeType == SqlAttribute.Decimal)
                emptyValue = emptyValue.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);

            var additionalSpaceChar = string.Empty;
            // For String and Decimal, CHAR(10) is appended to both the placeholder and the value,
            // which the trailing line-feed trimming in the concatenating subquery expects. The
            // NoSeparators and date types get none.
            if (new[] { SqlAttribute.String, SqlAttribute.Decimal }.Contains(attributeType))
                additionalSpaceChar = " + CHAR(10)";

            string emptyValueWithWhitespaceCharacter;
            // Dates use the library's minimum attribute date, in its unquoted
            // ToClarionString(false) form, instead of a text placeholder.
            if (attributeType == SqlAttribute.DateWithNoStringSeparators)
            {
                emptyValueWithWhitespaceCharacter =
                    DateTimeExtensions.DefaultAtrybutyMinValue.ToClarionString(false);
            }
            else
            {
                emptyValueWithWhitespaceCharacter =
                    $"'{emptyValue}'{additionalSpaceChar}";
            }

            // Example for String and raw value v: CASE WHEN v LIKE '' THEN '{pusty}' + CHAR(10)
            // ELSE REPLACE(v, CHAR(13), '') + CHAR(10) END.
            return
                $@"CASE
WHEN {attributeValue}
LIKE ''
THEN {emptyValueWithWhitespaceCharacter}
ELSE
{noWhitespaceCharactersAttributeValue}{additionalSpaceChar}
END";
        }

        /// <summary>
        /// Attribute fields get their own aggregate subquery. The visibleAttributes lookup throws
        /// KeyNotFoundException if the attribute's expression was never built. An empty result, as
        /// for aggregates other than SUM, MIN, MAX or Count, falls back to the base, which returns
        /// the registered expression.
        /// </summary>
        [Localizable(false)]
        protected override string CreateAliasedFieldExpressionForNonGroupSummary(string fieldName, SummaryExpression summaryExpression, string filterExpression)
        {
            var result = string.Empty;

            if ( AttributeConstItems.IsAttributeName(fieldName) )
            {
                var attributeId = AttributeConstItems.GetId(fieldName);
                var attributeColumnInfo = visibleAttributes[fieldName];
                result = CreateAliasedFieldExpressionForAttribute(summaryExpression, attributeColumnInfo, attributeId);
            }

            if ( result != string.Empty )
                return result;

            return base.CreateAliasedFieldExpressionForNonGroupSummary(fieldName, summaryExpression, filterExpression);
        }

        /// <summary>
        /// Adds each required attribute's binary key-list field when one is registered. Names are
        /// collected first because adding to fields inside the foreach over it would break that
        /// enumeration. AddIfNotContains keeps each name once.
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            var binaryValues = new List<string>();
            foreach (var field in fields)
            {
                if (AttributeConstItems.IsAttributeName(field))
                {
                    var binaryValue = AttributeConstItems.ConstructBinaryValueName(field);
                    if (fieldExpressions.Keys.Contains(binaryValue))
                        binaryValues.Add(binaryValue);
                }
            }
            foreach (var item in binaryValues)
                fields.AddIfNotContains(item);
        }

        /// <summary>
        /// True only for attribute names that also have a non-empty registered expression.
        /// </summary>
        private bool IsAttribute(string fieldName)
        {
            return IsAliasedExpression(fieldName) && AttributeConstItems.IsAttributeName(fieldName);
        }

        /// <summary>
        /// Builds one scalar aggregate over the current record's attribute rows, filtered by the
        /// column filter and by SummaryFilter.
        /// </summary>
        [Localizable(false)]
        private string CreateAliasedFieldExpressionForAttribute(SummaryExpression summaryExpression, AttributeGridColumnInfo columnInfo, int attributeId)
        {
            string attributeValue;
            string whereExpression;

            if (summaryExpression.OriginalAggregateFunction == AggregationForSummaryExpression.Count)
            {
                // Count works on the normalized string value, so empty values mapped to the
                // placeholder are counted as well.
                attributeValue = CreateAttributeExpressionFieldConsideringEmptyValues(attributeId);
                whereExpression = CreateConditionFromFilter(columnInfo, attributeValue);
                attributeValue = "COUNT(\r\n" + attributeValue + "\r\n)";
            }
            else
            {
                var summarySymbol = summaryExpression.Expression;
                // Only SUM, MIN and MAX prefixes are handled. Any other expression returns empty
                // so the caller falls back to the base expression.
                if (!summarySymbol.StartsWith("SUM") && !summarySymbol.StartsWith("MIN") && !summarySymbol.StartsWith("MAX"))
                    return string.Empty;

                if ( summarySymbol.StartsWith("SUM") )
                    summarySymbol = "SUM";
                else
                    summarySymbol = summarySymbol.StartsWith("MIN") ? "MIN" : "MAX";

                // The two types differ only in the empty value: dates fall back to the minimum
                // attribute date and others to 0.0000. Either way the value is cast to DECIMAL(16,
                // 4) for the aggregate.
                var requiredDataType = columnInfo.IsDateAttribute ? SqlAttribute.DateWithNoStringSeparators : SqlAttribute.DecimalWithNoStringSeparators;
                attributeValue = CreateAttributeExpressionFieldConsideringEmptyValues(attributeId, requiredDataType);
                whereExpression = CreateConditionFromFilter(columnInfo, attributeValue);
                attributeValue = $"{summarySymbol}({"CAST(" + "\r\n"}{attributeValue}\r\n{"AS DECIMAL(16, 4))"})";
            }
            // A non-empty SummaryFilter expression narrows the aggregated attribute rows further
            // with AND.
            var additionalFilter = string.IsNullOrEmpty(SummaryFilter.FilterExpression) ? string.Empty : "AND (" + SummaryFilter.FilterExpression + ")";

            return $@"(
SELECT  {attributeValue}
FROM    {CreateAttributeExpressionFrom(attributeId)}
WHERE   {CreateAttributeExpressionWhere(attributeId)} {whereExpression} {additionalFilter}
)";

        }

        /// <summary>
        /// Digit attributes are first wrapped in CONVERT(decimal(16,4), ...). The column's filter
        /// delegate then turns the value expression into a condition, returned as ' AND
        /// (condition)' ready to append to a WHERE. An empty condition means no restriction.
        /// </summary>
        [Localizable(false)]
        private string CreateConditionFromFilter(AttributeGridColumnInfo filter, string value)
        {
            value = PrepareValueForFilter(filter, value);
            var condition = filter.GetCurrentFilterForAttributeExpression.Invoke(value);
            if (!string.IsNullOrEmpty(condition))
                return $" AND ({condition})";
            return string.Empty;
        }

        /// <summary>
        /// Sort and group key for records that have several attribute values. Any order other than
        /// Desc, including none, uses MIN, and Desc uses MAX, so each record is placed by the value
        /// that comes first in the chosen direction.
        /// </summary>
        [Localizable(false)]
        private string CreateMinMaxExpressionFieldForAttribute(int attributeId, AttributeGridColumnInfo columnInfo)
        {
            var hasDigits = columnInfo.IsDecimalAttribute;
            var requiredSqlDataType = columnInfo.IsDateAttribute
                ? SqlAttribute.DateWithNoStringSeparators :
                hasDigits
                    ? SqlAttribute.DecimalWithNoStringSeparators
                    : SqlAttribute.StringWithNoSeparators;
            var attributeValue = CreateAttributeExpressionFieldConsideringEmptyValues(attributeId, requiredSqlDataType);

            var isAscendingOrder = columnInfo.OrderKind != OrderKind.Desc;
            var condition = CreateConditionFromFilter(columnInfo, attributeValue);

            var result =
                $@"(
SELECT {(isAscendingOrder ? "MIN" : "MAX")}({(hasDigits ? "CAST(" : string.Empty)}{"\r\n" + attributeValue + "\r\n"}{(hasDigits ? "AS DECIMAL(16, 4))" : string.Empty)})
FROM {CreateAttributeExpressionFrom(attributeId)}
WHERE {CreateAttributeExpressionWhere(attributeId)}{condition}
)";
            // Digit attributes are wrapped in CONVERT once more, so the key comes back as
            // decimal(16,4).
            result = PrepareValueForFilter(columnInfo, result);
            return result;
        }

        /// <summary>
        /// Only digit attributes are converted; other values pass through unchanged.
        /// </summary>
        private static string PrepareValueForFilter(AttributeGridColumnInfo columnInfo, string value)
        {
            if (columnInfo.IsDigitAttribute)
            {
                value = "CONVERT(decimal(16,4), " + value + ")";
            }

            return value;
        }


        /// <summary>
        /// Only binary attributes get the extra key-list expression.
        /// </summary>
        private void AddBinaryAttribute(AttributeGridColumnInfo columnInfo, int attributeId, string fieldNameValue)
        {
            if (columnInfo.IsBinaryAttribute)
            {
                var additionalFieldExpression = CreateAttributeExpressionFieldForBinaryValue(attributeId, columnInfo);
                AddExpression(additionalFieldExpression, AttributeConstItems.ConstructBinaryValueName(fieldNameValue));
            }
        }

        private void AddSortGroup(AttributeGridColumnInfo columnInfo, int attributeId, string fieldNameValue)
        {
            var minMaxFieldExpr = CreateMinMaxExpressionFieldForAttribute(attributeId, columnInfo);
            AddExpression(minMaxFieldExpr, AttributeConstItems.ConstructFiledNameSortGroupName(fieldNameValue));
        }
    }
}
