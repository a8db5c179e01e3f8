/*
 * Exposes an in-memory DataTable as the data source of a tree list, with rows linked through a key
 * column and a parent-key column. LoadHierarchy filters and sorts the table's DefaultView, feeds
 * each row's key and parent key to the hierarchy, and records each key's position in that view.
 * LoadRows, GetRowByKey, SetValue and the key-based summaries then use those recorded positions,
 * so they depend on the DefaultView filter and sort staying as LoadHierarchy left them.
 * LoadAllData, GetAllMatchingKeys and the filter-only summary build their own DataView instead,
 * leaving DefaultView and the recorded positions untouched. Summaries share two accumulator fields
 * and are computed by calling reset, add for each row, then get, in that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Optima.Common.Helpers;
using HelperExtensions = Optima.Common.Helpers.DataTableExtensions;
namespace Optima.Common.DataAccess
{
    /// <summary>
    /// Rows are read from and written to a DataTable supplied by the caller; nothing is fetched
    /// from a database, so expression-based paths such as GetAllKeysExpression and From throw
    /// NotSupportedException.
    /// </summary>
    public class DataTableTreeDataProvider : TreeDataProviderBase, IWritableDataProvider
    {
        private DataTable _source;
        /// <summary>
        /// Key value to row index within _source.DefaultView as it was filtered and sorted by the
        /// last LoadHierarchy. Keys are compared with object equality, so a duplicate key makes
        /// Dictionary.Add throw during loading.
        /// </summary>
        private Dictionary<object, int> _dataRowIndexesByKeValues;
        /// <summary>
        /// Set only after a successful load and used by the parent-key GetSummary overload to find
        /// direct children; it stays null until LoadHierarchy runs with a source.
        /// </summary>
        private TreeListHierarchy _hierarchy;
        /// <summary>
        /// Running Sum, Average total, Min or Max value for the summary in progress; reset before
        /// every summary pass.
        /// </summary>
        private object _resultAggregateSummary;
        /// <summary>
        /// Row counter used by Count and by Average as its divisor.
        /// </summary>
        private int _rowCount;
        /// <summary>
        /// Regex alternation of the non-string column names, rebuilt when a new table is loaded;
        /// ConvertFilterExpression uses it to wrap those names in CONVERT.
        /// </summary>
        private string _fieldNameMatchPattern;

        public DataTableTreeDataProvider(IDataContext dataContext, string keyField, string parentKeyField) : base(dataContext)
        {
            _dataRowIndexesByKeValues = new Dictionary<object, int>();
            _fieldNameMatchPattern = string.Empty;
            KeyField = keyField;
            ParentKeyField = parentKeyField;
        }

        /// <summary>
        /// Writes straight into the DataRow found by key. An unknown key leaves everything
        /// unchanged, and SourceChanged is not raised.
        /// </summary>
        public void SetValue(object keyValue, string fieldName, object value)
        {
            DataRow row = GetRowByKey(keyValue);
            if (row != null)
                row[fieldName] = value;
        }

        private void RaiseSourceChanged()
        {
            if (SourceChanged != null)
                SourceChanged(this, EventArgs.Empty);
        }

        public event EventHandler SourceChanged;

        public override bool AllowCustomization
        {
            get
            {
                return false;
            }
        }

        public bool CheckParentVisibleForSummary { get; set; }

        /// <summary>
        /// The match pattern is rebuilt before SourceChanged fires, so a handler that reloads at
        /// once already filters against the new columns. The key-index map is not rebuilt here; it
        /// reflects the new table only after the next LoadHierarchy.
        /// </summary>
        public void LoadDataFromCustomTable(DataTable dataSource)
        {
            _source = dataSource;
            RefreshFieldNameMatchPattern();
            RaiseSourceChanged();
        }

        /// <summary>
        /// Only the rows are removed and the columns stay, so the field-name pattern built for this
        /// table still applies.
        /// </summary>
        public void ClearSource()
        {
            if (_source != null)
            {
                _source.Clear();
                RaiseSourceChanged();
            }
        }

        public DataTable GetSource()
        {
            return _source;
        }


        public override bool RequiresDataExpressionSyntax
        {
            get { return true; }
        }

        /// <summary>
        /// Unlike the other loaders, this one writes to the shared DefaultView, and the index map
        /// it builds is valid only for that view's current filter and sort.
        /// </summary>
        public override void LoadHierarchy(TreeListHierarchy hierarchy, string filterExpression, string[] sortExpressions)
        {
            _dataRowIndexesByKeValues.Clear();
            if (_source != null)
            {
                DataView view = _source.DefaultView;
                try
                {
                    // The conversion runs inside the try block, so a filter that fails while it is
                    // converted or evaluated is also caught below.
                    view.RowFilter = string.IsNullOrEmpty(filterExpression) ? string.Empty : this.ConvertFilterExpression(filterExpression);
                }
                catch (InvalidExpressionException)
                {
                    // A filter DataView rejects is replaced with one that matches no row, so the
                    // tree loads empty and no exception is thrown.
                    view.RowFilter = "0=1";
                }

                // Sort terms are joined with commas, so { "Name ASC", "Id DESC" } becomes "Name
                // ASC,Id DESC".
                view.Sort = sortExpressions != null && sortExpressions.Length > 0 ? String.Join(",", sortExpressions) : string.Empty;
                hierarchy.BeginLoading();
                int index = 0;
                // index counts rows in view order, so the third visible row is stored under index
                // 2, matching DefaultView[2] later.
                foreach (DataRowView row in view)
                {
                    object parentKey = ConvertParentKey(row[ParentKeyField]);

                    object value = row[KeyField];
                    hierarchy.Add(value, parentKey);
                    _dataRowIndexesByKeValues.Add(value, index);
                    index++;
                }
                hierarchy.EndLoading();
                _hierarchy = hierarchy;
            }
        }

        /// <summary>
        /// fieldNames is ignored, and every source column is added to results, so results must not
        /// already contain those column names. Keys missing from the index map are skipped, and the
        /// rows come out in the order of keys.
        /// </summary>
        public override void LoadRows(DataTable results, string[] fieldNames, object[] keys)
        {
            if (_source != null)
            {
                foreach (DataColumn column in _source.Columns)
                {
                    results.Columns.Add(column.ColumnName, column.DataType);
                }

                var view = _source.DefaultView;
                foreach (object key in keys)
                {
                    if (_dataRowIndexesByKeValues.ContainsKey(key))
                    {
                        int sourceRowIndex = _dataRowIndexesByKeValues[key];
                        DataRowView currentRowView = view[sourceRowIndex];
                        results.Rows.Add(currentRowView.Row.ItemArray);
                    }
                }
            }
        }

        /// <summary>
        /// A private DataView is used here, so the hierarchy's DefaultView and index map stay
        /// valid. Only the filter and sort are applied; topRows and the other flags do not change
        /// the result, and filter errors are not caught.
        /// </summary>
        public override void LoadAllData(DataTable results, string[] fieldNames, string filterExpression, string[] sortExpressions, bool allowInvertDefaultSorting, int? topRows, bool useCustomExpressions)
        {
            if (_source != null)
            {
                DataView view = new DataView(_source)
                {
                    RowFilter = string.IsNullOrEmpty(filterExpression) ? string.Empty : ConvertFilterExpression(filterExpression),
                    Sort = sortExpressions != null && sortExpressions.Length > 0 ? string.Join(",", sortExpressions) : string.Empty
                };

                foreach (DataColumn column in _source.Columns)
                {
                    results.Columns.Add(column.ColumnName, column.DataType);
                }

                foreach (DataRowView row in view)
                {
                    results.Rows.Add(row.Row.ItemArray);
                }
            }
        }

        /// <summary>
        /// A null or empty-string key returns null. A key in the map is resolved through
        /// DefaultView; any other key is looked up across the whole table by KeyField, so rows
        /// filtered out of the tree can still be found. fieldNames is ignored.
        /// </summary>
        public override DataRow GetRowByKey(object key, string[] fieldNames)
        {
            if (_source != null && key != null && !(key is string && string.IsNullOrEmpty(((string)key))))
            {
                var view = _source.DefaultView;
                if (_dataRowIndexesByKeValues.ContainsKey(key))
                {
                    int sourceRowIndex = _dataRowIndexesByKeValues[key];
                    return view[sourceRowIndex].Row;
                }
                return HelperExtensions.GetFirstMatchingRow(_source, KeyField, key);
            }
            return null;
        }

        public DataRow GetRowByKey(object key)
        {
            return GetRowByKey(key, new string[] { });
        }

        /// <summary>
        /// Returns key values in the order of the filtered, sorted private view, without touching
        /// DefaultView.
        /// </summary>
        public override IList<object> GetAllMatchingKeys(string filterExpression, string[] sortExpressions)
        {
            List<object> result = new List<object>();
            if (_source != null)
            {
                DataView view = new DataView(_source)
                {
                    RowFilter = string.IsNullOrEmpty(filterExpression) ? string.Empty : ConvertFilterExpression(filterExpression),
                    Sort = sortExpressions != null && sortExpressions.Length > 0 ? string.Join(",", sortExpressions) : string.Empty
                };

                foreach (DataRowView row in view)
                {
                    object key = row[KeyField];
                    result.Add(key);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the live column collection of the source table, so changes to it affect the
        /// source; null before any table is loaded.
        /// </summary>
        public override DataColumnCollection GetDataColumnCollection(string[] fieldNames)
        {
            if (_source != null)
                return _source.Columns;
            return null;
        }

        /// <summary>
        /// The filter is passed to DataView as given, without the CONVERT rewriting used elsewhere.
        /// When it is textually equal to DefaultView's current RowFilter, the existing view's count
        /// is reused instead of building a new view.
        /// </summary>
        public override int GetTotalCount(string filterExpression)
        {
            if (_source != null)
            {
                if (string.IsNullOrEmpty(filterExpression))
                    return _source.Rows.Count;
                if (filterExpression == _source.DefaultView.RowFilter)
                    return _source.DefaultView.Count;
                DataView view = new DataView(_source)
                {
                    RowFilter = filterExpression
                };
                return view.Count;
            }
            return base.GetTotalCount(filterExpression);
        }

        /// <summary>
        /// Aggregates only the direct children of parentKey in the loaded hierarchy;
        /// filterExpression has no effect because the key-based path is used. With no children the
        /// empty key array yields the reset value, such as 0 for Sum or null for Max.
        /// </summary>
        public override object GetSummary(SummaryExpression summaryExpression, string filterExpression, object parentKey)
        {
            if (_hierarchy != null)
            {
                IList childKeys = _hierarchy.GetChildKeys(parentKey);
                return this.GetSummary(summaryExpression, filterExpression, (childKeys != null ? CollectionExtensions.ToArray<object>(childKeys) : null) ?? new object[0], true);
            }
            return string.Empty;
        }

        /// <summary>
        /// Only the first field of the expression is aggregated; if it is missing or not a column
        /// of the source, string.Empty is returned instead of a number.
        /// </summary>
        public override object GetSummary(SummaryExpression summaryExpression, string filterExpression)
        {
            if (_source != null)
            {
                var view = new DataView(_source);
                view.RowFilter = string.IsNullOrEmpty(filterExpression) ? string.Empty : this.ConvertFilterExpression(filterExpression);
                string summaryField = summaryExpression.UsedFields.FirstOrDefault();
                if (!string.IsNullOrEmpty(summaryField) && _source.Columns.Contains(summaryField))
                {
                    ResetResultAggregateSummary(summaryExpression.OriginalAggregateFunction);
                    foreach (DataRowView currentRow in view)
                    {
                        AddResultAggregateSummary(currentRow[summaryField], summaryExpression.OriginalAggregateFunction);
                    }
                    return GetResultAggregateSummary(summaryExpression.OriginalAggregateFunction);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// With forKeys set, rows are reached through the index map and DefaultView, and keys not
        /// in the map are skipped.
        /// </summary>
        public override object GetSummary(SummaryExpression summaryExpression, string filterExpression, object[] keys, bool forKeys)
        {
            if (_source != null)
            {
                string summaryField = summaryExpression.UsedFields.FirstOrDefault();
                if (!string.IsNullOrEmpty(summaryField) && _source.Columns.Contains(summaryField))
                {
                    ResetResultAggregateSummary(summaryExpression.OriginalAggregateFunction);
                    if (forKeys)
                    {
                        var view = _source.DefaultView;
                        foreach (object key in keys)
                        {
                            if (_dataRowIndexesByKeValues.ContainsKey(key))
                            {
                                int sourceRowIndex = _dataRowIndexesByKeValues[key];
                                DataRowView currentRow = view[sourceRowIndex];
                                // When CheckParentVisibleForSummary is on, a row counts only if
                                // every ancestor up to the root was loaded into the current
                                // hierarchy.
                                if (!CheckParentVisibleForSummary || IsParentVisible(currentRow, view))
                                    AddResultAggregateSummary(currentRow[summaryField], summaryExpression.OriginalAggregateFunction);
                            }
                        }
                    }
                    else
                    {
                        var view = new DataView(_source)
                        {
                            RowFilter = string.IsNullOrEmpty(filterExpression) ? string.Empty : ConvertFilterExpression(filterExpression)
                        };
                        foreach (DataRowView row in view)
                        {
                            object key = row[KeyField];
                            // This path filters the whole table and then keeps only rows whose key
                            // is not in keys.
                            if (!keys.Contains(key))
                            {
                                AddResultAggregateSummary(row[summaryField], summaryExpression.OriginalAggregateFunction);
                            }
                        }
                    }
                    return GetResultAggregateSummary(summaryExpression.OriginalAggregateFunction);
                }
            }
            return string.Empty;
        }

        public override bool SupportsExpressions
        {
            get
            {
                return false;
            }
        }

        public override string GetAllKeysExpression(string filterExpression, string[] sortExpressions)
        {
            throw new NotSupportedException();
        }

        protected override string From
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Min and Max start as null so the first non-null value seeds them, while Sum and Average
        /// start at decimal zero. An unsupported aggregate leaves string.Empty as the result.
        /// </summary>
        private void ResetResultAggregateSummary(AggregationForSummaryExpression aggregate)
        {
            switch (aggregate)
            {
                case AggregationForSummaryExpression.Count:
                    _rowCount = 0;
                    break;
                case AggregationForSummaryExpression.Max:
                    _resultAggregateSummary = null;
                    break;
                case AggregationForSummaryExpression.Min:
                    _resultAggregateSummary = null;
                    break;
                case AggregationForSummaryExpression.Sum:
                    _resultAggregateSummary = 0m;
                    break;
                case AggregationForSummaryExpression.Average:
                    _resultAggregateSummary = 0m;
                    _rowCount = 0;
                    break;
                default:
                    _resultAggregateSummary = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// For Average over the values 10, null and 20, _rowCount is 3 because nulls are counted,
        /// the sum is 30, and the result is 10. With no rows it returns decimal 0 rather than
        /// dividing by zero.
        /// </summary>
        private object GetResultAggregateSummary(AggregationForSummaryExpression aggregate)
        {
            switch (aggregate)
            {
                case AggregationForSummaryExpression.Count:
                    {
                        return _rowCount;
                    }
                case AggregationForSummaryExpression.Average:
                    {
                        decimal sum = Convert.ToDecimal(_resultAggregateSummary);
                        return (_rowCount != 0 ? sum / Convert.ToDecimal(_rowCount) : 0);
                    }
                default:
                    {
                        return _resultAggregateSummary;
                    }
            }
        }

        /// <summary>
        /// Count and Average count every row, null values included, while Sum, Min, Max and the
        /// Average total skip null and DBNull values.
        /// </summary>
        private void AddResultAggregateSummary(object value, AggregationForSummaryExpression aggregate)
        {
            switch (aggregate)
            {
                case AggregationForSummaryExpression.Count:
                    _rowCount++;
                    break;
                case AggregationForSummaryExpression.Sum:
                    if (value.IsNullOrDBNull())
                        break;
                    _resultAggregateSummary = Convert.ToDecimal(_resultAggregateSummary) + Convert.ToDecimal(value);
                    break;
                case AggregationForSummaryExpression.Min:
                case AggregationForSummaryExpression.Max:
                    if (value.IsNullOrDBNull())
                        break;
                    // The first non-null value seeds the result and is then compared with itself,
                    // which leaves it unchanged.
                    if (_resultAggregateSummary == null)
                        _resultAggregateSummary = value;
                    // Values that are not IComparable are compared by their ToString text.
                    IComparable a = (_resultAggregateSummary is IComparable ? (IComparable)_resultAggregateSummary : _resultAggregateSummary.ToString());
                    IComparable b = (value is IComparable ? (IComparable)value : value.ToString());

                    // Comparison with current 5 and new 3 gives a positive result, so only Min
                    // takes 3. With current 3 and new 5 the else branch runs, and Max takes 5. On
                    // equal values Max takes the new value.
                    if (a.CompareTo(b) > 0)
                    {
                        if (aggregate == AggregationForSummaryExpression.Min)
                            _resultAggregateSummary = value;
                    }

                    else if (aggregate == AggregationForSummaryExpression.Max)
                        _resultAggregateSummary = value;
                    break;
                case AggregationForSummaryExpression.Average:
                    _rowCount++;
                    if (value.IsNullOrDBNull())
                        break;
                    _resultAggregateSummary = Convert.ToDecimal(_resultAggregateSummary) + Convert.ToDecimal(value);
                    break;
                default:
                    _resultAggregateSummary = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Wraps each non-string column name in the filter in CONVERT(name, type), so a match on
        /// Amount in a decimal column turns "Amount &gt; 5" into "CONVERT(Amount, System.Decimal)
        /// &gt; 5".
        /// </summary>
        private string ConvertFilterExpression(string filterExpression)
        {
            return ReplaceFieldNamesWithConvertShell(filterExpression);
        }

        private string ReplaceFieldNamesWithConvertShell(string filterExpression)
        {
            return ReplaceMatchWithPattern(filterExpression, _fieldNameMatchPattern, ReplaceFieldNamesWithConvertShell);
        }

        /// <summary>
        /// Matches whose field-name group did not capture are returned unchanged.
        /// </summary>
        private string ReplaceFieldNamesWithConvertShell(Match match)
        {
            Group fieldNameGroup = match.Groups[fieldNameGroupPatternName];
            if (fieldNameGroup.Success)
            {
                string fieldName = fieldNameGroup.Value;
                // If there is no source or no column with that name, the type falls back to
                // System.String.
                return string.Concat("CONVERT(", fieldName, ", ", _source?.Columns[fieldName]?.DataType.FullName ?? typeof(string).FullName, ")");
            }
            return match.Value;
        }

        /// <summary>
        /// Only non-string columns are listed, because string columns need no conversion; columns
        /// Id (int), Name (string) and Amount (decimal) give "Id|Amount". With no source, or only
        /// string columns, an empty list is passed on.
        /// </summary>
        private void RefreshFieldNameMatchPattern()
        {
            var fields = new StringBuilder();
            if (_source != null)
            {
                foreach (DataColumn column in _source.Columns)
                {
                    if (column.DataType != typeof(string))
                    {
                        if (fields.Length > 0)
                            fields.Append('|');
                        fields.Append(column.ColumnName);
                    }
                }
            }
            _fieldNameMatchPattern = GetFieldNameMatchPattern(fields.ToString());
        }

        /// <summary>
        /// Walks from the row up through parent keys until reaching NodeData.RootValue. Any
        /// ancestor missing from the index map, meaning it was filtered out of the loaded
        /// hierarchy, makes the row invisible. ownerView must be the view the index map was built
        /// from.
        /// </summary>
        private bool IsParentVisible(DataRowView owner, DataView ownerView)
        {
            object parentKey = ConvertParentKey(owner[ParentKeyField]);
            while (!Object.Equals(parentKey, NodeData.RootValue))
            {
                if (_dataRowIndexesByKeValues.ContainsKey(parentKey))
                {
                    int visibleRowIndex = _dataRowIndexesByKeValues[parentKey];
                    owner = ownerView[visibleRowIndex];
                    parentKey = ConvertParentKey(owner[ParentKeyField]);
                }
                else
                    return false;
            }
            return true;
        }
    }
}
