/*
 * Converts DevExpress server-mode summary descriptors into SQL aggregate expression strings, each
 * paired with the field names it reads. GetSummaryExpressions walks the descriptors and first
 * offers each one to the matching DataProviderCustom… event through ConvertOuterSummaryInfo. If no
 * handler fills in an expression, it builds a default one from the aggregate keyword. When the
 * provider info carries a summary filter, the field is wrapped in a CASE WHEN so that only
 * filtered rows take part, and the filter's own fields are added to the used-field list. An Avg
 * request yields two entries: a SUM expression and a matching count expression.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using Optima.Common.DataAccess;

namespace Optima.Common.View.WinForms.GridSupport
{
    /// <summary>
    /// Класс, реализующий правила конвертации выражений сводных данных из DevExpress DataGrid в свой формат.
    /// </summary>
    [Localizable(false)]
    public class GridSummaryExpressionConverter
    {
        /// <summary>
        /// May be null; when it is, or when its summary filter expression is empty, fields are
        /// aggregated unwrapped and the used-field list holds just the field itself.
        /// </summary>
        private readonly IDataProviderInfo providerInfo;

        public GridSummaryExpressionConverter(IDataProviderInfo providerInfo)
        {
            this.providerInfo = providerInfo;
        }

        /// <summary>
        /// Генерация строкового представления SQL-выражения агрегатной функции.
        /// </summary>
        /// <param name="summaryDescriptor">Описание агрегатной функции.</param>
        /// <returns>Строковое представление SQL-выражения агрегатной функции.</returns>
        public static string SummaryDescriptorToString(ServerModeSummaryDescriptor summaryDescriptor)
        {
            // A missing descriptor or criteria gives an empty string, which the other methods
            // treat as "no expression".
            if ((summaryDescriptor == null) || Equals(summaryDescriptor.SummaryExpression, null))
            {
                return string.Empty;
            }

            CriteriaOperator criteriaOperator = summaryDescriptor.SummaryExpression;
            // Renders the DevExpress criteria as SQL text through DevExFilterConverter, passing
            // null for the second argument.
            return DevExFilterConverter.GetWhereClauseWithFieldTypes(criteriaOperator, null);
        }

        #region DataProviderCustomSummary... событие

        /// <summary>
        /// Событие DataProviderCustomSum... по подобию событий CalcCustomSummary... из DevExpress.
        /// Позволяет создавать пользовательские выражения для получения суммарных значений в таблице Grid.
        /// </summary>
        public event EventHandler<DataProviderCustomSummaryEventArgs> DataProviderCustomSum;

        /// <summary>
        /// Consulted by ConvertOuterSummaryInfo only for Min descriptors; an empty result falls
        /// back to MIN, or to MinWithNulls when nulls are not ignored.
        /// </summary>
        public event EventHandler<DataProviderCustomSummaryEventArgs> DataProviderCustomMin;

        /// <summary>
        /// Consulted only for Max descriptors; an empty result falls back to the default MAX
        /// expression.
        /// </summary>
        public event EventHandler<DataProviderCustomSummaryEventArgs> DataProviderCustomMax;

        /// <summary>
        /// The only source of plain Count expressions, since the default fallback skips Count. It
        /// is also reached for the count paired with Avg when DataProviderCustomCountForAvg yields
        /// nothing.
        /// </summary>
        public event EventHandler<DataProviderCustomSummaryEventArgs> DataProviderCustomCount;

        /// <summary>
        /// Asked first for the count that accompanies an Avg; if it leaves the expression empty,
        /// ConvertAvgCountSummaryInfo falls back to DataProviderCustomCount.
        /// </summary>
        public event EventHandler<DataProviderCustomSummaryEventArgs> DataProviderCustomCountForAvg;

        #endregion DataProviderCustomSummary... событие

        #region Основная логика

        /// <summary>
        /// Генерация SQL-выражений агрегатных функций DevExpress. Для одной агрегатной функции DevExpress на выходе
        /// может быть более одного SQL-выражения.
        /// </summary>
        /// <param name="summaryInfo">Информация об агрегатной функции DevExpress.</param>
        /// <param name="ignoreNulls"><c>true</c> - игнорировать NULL-значения при расчете суммарных значений,
        /// <c>false</c> - иначе.</param>
        /// <returns>Выходная информация о возможных SQL-выражениях для расчета суммарных значений.</returns>
        public IList<SummaryExpression> GetSummaryExpressions(IEnumerable<ServerModeSummaryDescriptor> summaryInfo,
            bool ignoreNulls)
        {
            List<SummaryExpression> res = new List<SummaryExpression>();

            foreach (ServerModeSummaryDescriptor summaryDescriptor in summaryInfo)
            {
                // Exists has no SQL keyword in GetAggregateOperatorOrNull, which would throw
                // NotSupportedException for it, so it is dropped here.
                if (summaryDescriptor.SummaryType == Aggregate.Exists)
                {
                    continue;
                }

                SummaryExpression summaryExpression = ConvertOuterSummaryInfo(summaryDescriptor, ignoreNulls);

                // Default generation runs only when no handler supplied an expression. Count is
                // excluded, so a Count with no handler ends up empty and is not added.
                if (string.IsNullOrEmpty(summaryExpression.Expression)
                    && summaryDescriptor.SummaryType != Aggregate.Count)
                {
                    // When nulls are not ignored, Min must come out NULL if any value is NULL, so
                    // it uses the CASE-based expression instead of a plain MIN.
                    if (summaryDescriptor.SummaryType == Aggregate.Min && !ignoreNulls)
                    {
                        string field = SummaryDescriptorToString(summaryDescriptor);
                        summaryExpression = MinWithNulls(field);
                    }
                    else
                    {
                        string op = GetAggregateOperatorOrNull(summaryDescriptor.SummaryType);
                        // Avg is emitted as SUM; the count it is paired with is added below as a
                        // separate entry.
                        if (summaryDescriptor.SummaryType == Aggregate.Avg)
                        {
                            op = GetAggregateOperatorOrNull(Aggregate.Sum);
                        }

                        if (!string.IsNullOrEmpty(op))
                        {
                            string field = SummaryDescriptorToString(summaryDescriptor);
                            string fieldWhenFilter = GetStringWhenCalcSummary(field);
                            string[] usedFields = GetUsedFields(field);
                            // Example: with field "Price" and summary filter "Active = 1", this
                            // becomes "SUM(CASE WHEN Active = 1 THEN Price END)" for both Sum and
                            // Avg.
                            summaryExpression = new SummaryExpression(op + "(" + fieldWhenFilter + ")", usedFields);
                        }
                    }
                }

                if (!string.IsNullOrEmpty(summaryExpression.Expression))
                {
                    res.Add(summaryExpression);

                    if (summaryDescriptor.SummaryType == Aggregate.Avg)
                    {
                        // A synthetic Count descriptor over the same criteria lets the count
                        // handlers see the Avg's expression.
                        ServerModeSummaryDescriptor descriptorForCount = new ServerModeSummaryDescriptor(
                            summaryDescriptor.SummaryExpression, Aggregate.Count);
                        SummaryExpression expressionForCount = ConvertAvgCountSummaryInfo(descriptorForCount, ignoreNulls);
                        if (!string.IsNullOrEmpty(expressionForCount.Expression))
                        {
                            res.Add(expressionForCount);
                        }
                        else
                        {
                            // Fallbacks for the Avg count. If nulls are ignored, only non-NULL
                            // values are counted. Otherwise, COUNT is emitted only when a summary
                            // filter exists; with neither condition, no count entry is added.
                            if (ignoreNulls)
                            {
                                res.Add(GetCountNotNull(SummaryDescriptorToString(summaryDescriptor)));
                            }
                            else if(providerInfo != null && !string.IsNullOrEmpty(providerInfo.SummaryFilter.FilterExpression))
                            {
                                res.Add(GetCount(SummaryDescriptorToString(summaryDescriptor)));
                            }
                        }
                    }
                }
            }

            return res;
        }

        private SummaryExpression ConvertOuterSummaryInfo(ServerModeSummaryDescriptor descriptor, bool ignoreNulls)
        {
            // Empty default that the caller reads as "no handler supplied an expression".
            SummaryExpression summaryExpression = new SummaryExpression(string.Empty, new string[] { });
            // The Sum handler serves both Sum and Avg. Only the first matching branch runs, so
            // each descriptor reaches at most one handler. The handler receives the descriptor as
            // sender, and its result is read back from args.SummaryExpression.
            if (DataProviderCustomSum != null && (descriptor.SummaryType == Aggregate.Sum || descriptor.SummaryType == Aggregate.Avg))
            {
                string field = SummaryDescriptorToString(descriptor);
                DataProviderCustomSummaryEventArgs args = new DataProviderCustomSummaryEventArgs(field, ignoreNulls);
                DataProviderCustomSum(descriptor, args);
                summaryExpression = args.SummaryExpression;
            }
            else if (DataProviderCustomMin != null && descriptor.SummaryType == Aggregate.Min)
            {
                string field = SummaryDescriptorToString(descriptor);
                DataProviderCustomSummaryEventArgs args = new DataProviderCustomSummaryEventArgs(field, ignoreNulls);
                DataProviderCustomMin(descriptor, args);
                summaryExpression = args.SummaryExpression;
            }
            else if (DataProviderCustomMax != null && descriptor.SummaryType == Aggregate.Max)
            {
                string field = SummaryDescriptorToString(descriptor);
                DataProviderCustomSummaryEventArgs args = new DataProviderCustomSummaryEventArgs(field, ignoreNulls);
                DataProviderCustomMax(descriptor, args);
                summaryExpression = args.SummaryExpression;
            }
            else if (DataProviderCustomCount != null && descriptor.SummaryType == Aggregate.Count)
            {
                string field = SummaryDescriptorToString(descriptor);
                DataProviderCustomSummaryEventArgs args = new DataProviderCustomSummaryEventArgs(field, ignoreNulls);
                DataProviderCustomCount(descriptor, args);
                summaryExpression = args.SummaryExpression;
            }
            return summaryExpression;
        }

        /// <summary>
        /// A CountForAvg handler that returns an empty expression is treated as absent, and the
        /// Count handler gets a turn instead.
        /// </summary>
        private SummaryExpression ConvertAvgCountSummaryInfo(ServerModeSummaryDescriptor descriptor, bool ignoreNulls)
        {
            if (DataProviderCustomCountForAvg != null)
            {
                string field = SummaryDescriptorToString(descriptor);
                DataProviderCustomSummaryEventArgs args = new DataProviderCustomSummaryEventArgs(field, ignoreNulls);
                DataProviderCustomCountForAvg(descriptor, args);
                if (!string.IsNullOrEmpty(args.SummaryExpression.Expression))
                {
                    return args.SummaryExpression;
                }
            }
            return ConvertOuterSummaryInfo(descriptor, ignoreNulls);
        }

        private SummaryExpression MinWithNulls(string field)
        {
            // Counts NULL occurrences with a SUM of 1/0 flags. Any positive total makes the result
            // NULL; otherwise, it is the ordinary MIN of the field.
            string expr = $"CASE WHEN (SUM(CASE WHEN {field} IS NULL THEN 1 ELSE 0 END)) > 0 THEN NULL ELSE {GetAggregateOperatorOrNull(Aggregate.Min)}({field}) END";
            string[] usedFields = new[] { field };
            return new SummaryExpression(expr, usedFields);
        }

        private SummaryExpression GetCountNotNull(string field)
        {
            // Counts only rows where the field is not NULL and the summary filter, if any, holds.
            string fieldWhenFilter = GetStringWhenCalcSummary(field);
            // The inner CASE yields NULL for NULL values, and the filter wrapper yields NULL for
            // rows outside the filter, so COUNT skips both.
            return new SummaryExpression(
                $"{GetAggregateOperatorOrNull(Aggregate.Count)}(CASE WHEN {field} IS NOT NULL THEN {fieldWhenFilter} END)", GetUsedFields(field));
        }

        private string GetStringWhenCalcSummary(string field)
        {
            if (providerInfo ==null || string.IsNullOrEmpty(providerInfo.SummaryFilter.FilterExpression))
            {
                return field;
            }
            // Rows failing the filter produce NULL, which SQL aggregates such as SUM and COUNT
            // ignore.
            return $"CASE WHEN {providerInfo.SummaryFilter.FilterExpression} THEN {field} END";
        }

        private string[] GetUsedFields(string field)
        {
            if (providerInfo == null || string.IsNullOrEmpty(providerInfo.SummaryFilter.FilterExpression))
            {
                return new string[] { field };
            }
            // Union removes duplicates, so a field that already appears among the filter's fields
            // is listed once.
            return providerInfo.SummaryFilter.UsedFields.Union(new[] { field }).ToArray();
        }

        /// <summary>
        /// Plain COUNT over the filter-wrapped field. Because the wrapper turns non-matching rows
        /// into NULL, COUNT counts only rows passing the filter where the field is not NULL.
        /// </summary>
        private SummaryExpression GetCount(string field)
        {
            string fieldWhenFilter = GetStringWhenCalcSummary(field);
            string expressionName = GetAggregateOperatorOrNull(Aggregate.Count) + "(" + fieldWhenFilter + ")";
            string[] usedFields = GetUsedFields(field);
            return new SummaryExpression(expressionName, usedFields);
        }

        /// <summary>
        /// Maps an aggregate to its SQL keyword; any other value, such as Exists, throws
        /// NotSupportedException.
        /// </summary>
        private string GetAggregateOperatorOrNull(Aggregate aggregate)
        {
            switch (aggregate)
            {
                case Aggregate.Avg:
                    return "AVG";

                case Aggregate.Count:
                    return "COUNT";

                case Aggregate.Max:
                    return "MAX";

                case Aggregate.Min:
                    return "MIN";

                case Aggregate.Sum:
                    return "SUM";

                default:
                    throw new NotSupportedException();
            }
        }

        #endregion
    }
}
