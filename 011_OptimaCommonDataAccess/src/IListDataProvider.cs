/*
 * Core contract for filtered, sorted and paged list data. Callers pass filter expressions as
 * strings, and sort expressions and field names as string arrays. They get back rows, keys,
 * counts, groups or unique values. Results come either in a caller-supplied DataTable or as plain
 * object lists through the SystemGenericList alias. Row identity goes through KeyField, KeyFields
 * and GetRowKey, so GetRowByKey, LoadRows, GetKeyPage and FindNextRowKey all work in terms of
 * keys. SchemaChanged lets consumers react to changes in the provider's schema.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using SystemGenericList = System.Collections.Generic.IList<object>;

namespace Optima.Common.DataAccess
{
    /// <summary>
    /// Localizable(false) marks the interface's string content as not meant for translation.
    /// </summary>
    [Localizable(false)]
    public interface IListDataProvider
    {
        event EventHandler<DataProviderSchemaChangedEventArgs> SchemaChanged;

        bool ConfigDB { get; }

        bool AllowAppendDynamicFilter { get; set; }

        string[] CustomFields { get; }

        string KeyField { get; }

        string[] KeyFields { get; }
        string[] GetAvailableFields();

        int GetRowIndex(DataRow row, string filterExpression, string[] sortExpressions);

        object GetRowKey(DataRow row);

        DataRow GetRowByKey(object key, string[] fieldNames);

        DataRow FindRowByKey(object key, bool useDynamicFilter);

        int GetTotalCount(string filterExpression);

        bool GetAnyExist(string filterExpression);

        void LoadAllData(DataTable results, string[] fieldNames, string filterExpression, string[] sortExpressions);

        /// <summary>
        /// Overload that adds allowInvertDefaultSorting to the plain LoadAllData call.
        /// </summary>
        void LoadAllData(
            DataTable results,
            string[] fieldNames,
            string filterExpression,
            string[] sortExpressions,
            bool allowInvertDefaultSorting);

        void LoadRows(DataTable results, string[] fieldNames, object[] keys);

        DataTable GetAllKeys(string filterExpression, string[] sortExpressions);

        /// <summary>
        /// Returns up to count rows as an object list; reversed and keysOnly change which rows and
        /// what content come back.
        /// </summary>
        SystemGenericList GetTopRows(
            int count,
            bool reversed,
            string filterExpression,
            string[] sortExpressions,
            bool keysOnly);

        /// <summary>
        /// Pages keys by startIndex and count under the given filter and sort.
        /// </summary>
        SystemGenericList GetKeyPage(int startIndex, int count, string filterExpression, string[] sortExpressions);

        object GetFirstMatchingKey(string filterExpression, string[] sortExpressions);

        DataRow GetFirstMatchingRow(string[] fieldNames, string filterExpression, string[] sortExpressions);

        /// <summary>
        /// The filter argument is itself marked non-localizable; the result is a bool.
        /// </summary>
        bool ApplyDynamicFilters([Localizable(false)] string filter);

        /// <summary>
        /// Writes group rows into the caller's table; getSummariesOnly selects between full group
        /// info and summaries only.
        /// </summary>
        void GetGroupInfo(
            DataTable results,
            string[] groupExpressions,
            string filterExpression,
            string[] sortExpressions,
            string[] sortFieldNames,
            IList<SummaryExpression> summaryExpressions,
            bool getSummariesOnly);

        object[] GetUniqueValues(string fieldName, string filterExpression, int maxCount);

        bool CheckFilterIsValid(string filterExpression);

        DataColumnCollection GetDataColumnCollection(string[] fieldNames);

        string MandatoryFilter { get; }
        string KeyFieldColumnName { get; }

        string ReplaceFieldNamesWithExpressions(string expression);

        object FindNextRowKey(DataRow row, bool searchUp, string filterExpression, string[] sortExpressions);
    }
}
