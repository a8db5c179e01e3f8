/*
 * Lets fields whose values come from registered SQL expressions in fieldExpressions be summarized
 * in SQL. The Sum, Max and Min overrides turn such a field into an aggregate over a column alias
 * <field>_<(int)aggregation>. GetFullFromForSummariesCore then builds the inner SELECT that
 * produces those aliases from each summary's per-field expression, wrapped as a derived table
 * named queryAlias. Fields without a non-empty registered expression go to the base unchanged.
 * Subclasses can replace a field's per-summary expression through
 * CreateAliasedFieldExpressionForNonGroupSummary.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Common.DataAccess
{
    public abstract class ListDataProviderBaseWithSubqueryExpressions : ListDataProviderBase
    {
        protected ListDataProviderBaseWithSubqueryExpressions(IDataContext dataContext)
            : this(dataContext, false)
        {
        }

        protected ListDataProviderBaseWithSubqueryExpressions(IDataContext dataContext, bool useConfigDatabase)
            : base(dataContext, useConfigDatabase)
        {
        }

        /// <summary>
        /// For an aliased field F this returns SUM(F_n), where n is
        /// (int)AggregationForSummaryExpression.Sum, with the original aggregation recorded for the
        /// inner query.
        /// </summary>
        public override SummaryExpression GetCustomSumExpression(string fieldName)
        {
            if ( !IsAliasedExpression(fieldName) )
                return base.GetCustomSumExpression(fieldName);
            return CreateSummary("SUM", fieldName, AggregationForSummaryExpression.Sum);
        }

        public override SummaryExpression GetCustomMaxExpression(string fieldName)
        {
            if (!IsAliasedExpression(fieldName))
                return base.GetCustomMaxExpression(fieldName);
            return CreateSummary("MAX", fieldName, AggregationForSummaryExpression.Max);
        }

        public override SummaryExpression GetCustomMinExpression(string fieldName)
        {
            if (!IsAliasedExpression(fieldName))
                return base.GetCustomMinExpression(fieldName);
            return CreateSummary("MIN", fieldName, AggregationForSummaryExpression.Min);
        }

        /// <summary>
        /// Builds the inner query for summaries. Each aliased field is emitted once for every
        /// summary that uses it, under that summary's alias. It is also emitted under its own name
        /// when grouping or when no summary uses it. Plain fields are selected as they are.
        /// </summary>
        sealed internal override string GetFullFromForSummariesCore(IEnumerable<string> fieldNames, string filterExpression, bool groupSummary, IList<SummaryExpression> summaryExpressions, out bool innerQueryUsed)
        {
            var fieldExpressionList = new List<string>();
            // The caller's filter merged with the mandatory and dynamic filters, placed in this
            // inner query's WHERE.
            var calcFilter = AppendMandatoryAndDynamicFilters(filterExpression);

            // Materialized once, since the names are enumerated here and passed on again below.
            var fieldNamesList = fieldNames as IList<string> ?? fieldNames.ToList();

            foreach (var fieldName in fieldNamesList)
            {
                if ( IsAliasedExpression(fieldName) )
                {
                    // Grouping with no summaries only needs the field's own aliased expression.
                    if ( groupSummary && summaryExpressions.Count == 0 )
                    {
                        AddAliasedFieldToExpressionList(fieldName, fieldExpressionList);
                    }
                    else
                    {
                        var fieldUsed = false;
                        foreach (var summary in summaryExpressions)
                        {
                            if ( !summary.UsedFields.Contains(fieldName) )
                                continue;

                            fieldUsed = true;
                            var actualFieldExpression = CreateAliasedFieldExpressionForNonGroupSummary(fieldName, summary, filterExpression);

                            string summaryFieldName;
                            // The four standard aggregations get a suffixed alias matching the one
                            // in the outer aggregate expression; any other aggregation keeps the
                            // field name.
                            if ( summary.OriginalAggregateFunction == AggregationForSummaryExpression.Sum
                                || summary.OriginalAggregateFunction == AggregationForSummaryExpression.Max
                                || summary.OriginalAggregateFunction == AggregationForSummaryExpression.Min
                                || summary.OriginalAggregateFunction == AggregationForSummaryExpression.Count)
                                summaryFieldName = CreateSummaryFieldName(fieldName, summary.OriginalAggregateFunction);
                            else
                                summaryFieldName = fieldName;

                            AddFieldToExpressionList(fieldExpressionList, actualFieldExpression, summaryFieldName);
                        }

                        // Grouping needs the plain column as well, and an unused field still has
                        // to appear under its own name.
                        if ( groupSummary || !fieldUsed )
                            AddAliasedFieldToExpressionList(fieldName, fieldExpressionList);
                    }
                }
                else
                    fieldExpressionList.Add(fieldName);
            }

            // Identical column texts, compared case-insensitively, are kept only once, and
            // JoinNonEmpty skips empty entries.
            var fieldExpressionStr = StringHelper.JoinNonEmpty(", ", fieldExpressionList.Distinct(StringComparer.OrdinalIgnoreCase).ToArray());
            var fromExpression = GetFullFromForSummaries(fieldNamesList, filterExpression, groupSummary, summaryExpressions, out innerQueryUsed);
            // The result is always wrapped as a derived table, so innerQueryUsed is reported as
            // true whatever the base call set.
            innerQueryUsed = true;

            var whereExpression = string.IsNullOrEmpty(calcFilter) ? string.Empty : "WHERE" + calcFilter;
            return string.Format(@"(
SELECT {0}
FROM {1}
{2}
) AS queryAlias", fieldExpressionStr, fromExpression, whereExpression);
        }

        /// <summary>
        /// The default per-summary expression is the registered one. It throws KeyNotFoundException
        /// for unregistered names, so callers check IsAliasedExpression first.
        /// </summary>
        protected virtual string CreateAliasedFieldExpressionForNonGroupSummary(string fieldName, SummaryExpression summaryExpression, string filterExpression)
        {
            return fieldExpressions[fieldName];
        }

        protected bool IsAliasedExpression(string fieldName)
        {
            return fieldExpressions.ContainsKey(fieldName) && !string.IsNullOrEmpty(fieldExpressions[fieldName]);
        }

        /// <summary>
        /// For example, CreateSummary with MAX, F and Max gives the expression MAX(F_n), used by F,
        /// with OriginalAggregateFunction Max.
        /// </summary>
        protected SummaryExpression CreateSummary(string summarySymbol, string fieldName, AggregationForSummaryExpression originalAggregation)
        {
            return new SummaryExpression(CreateSummaryExpression(summarySymbol, fieldName, originalAggregation), fieldName) { OriginalAggregateFunction = originalAggregation };
        }

        protected string CreateSummaryExpression(string summarySymbol, string fieldName, AggregationForSummaryExpression aggregation)
        {
            return summarySymbol + "(" + CreateSummaryFieldName(fieldName, aggregation) + ")";
        }

        private void AddFieldToExpressionList(ICollection<string> fieldExpressionList, string actualFieldExpression, string summaryFieldName)
        {
            fieldExpressionList.Add(actualFieldExpression + " AS " + summaryFieldName);
        }

        /// <summary>
        /// Alias shared by the outer aggregate and the inner column, for example F_3 when
        /// (int)aggregation is 3.
        /// </summary>
        private string CreateSummaryFieldName(string fieldName, AggregationForSummaryExpression aggregation)
        {
            return string.Format("{0}_{1}", fieldName, (int)aggregation);
        }

        private void AddAliasedFieldToExpressionList(string fieldName, ICollection<string> fieldExpressionList)
        {
            AddFieldToExpressionList(fieldExpressionList, fieldExpressions[fieldName], fieldName);
        }
    }
}
