/*
 * Serves a grid in server mode by loading only the data it needs from a list data provider and
 * caching it. Row keys are fetched in pages around a requested index into an index-to-key store,
 * and full rows are fetched by key into a row cache. The row count, total summaries and a tree of
 * groups are computed from the provider's filtered, sorted and grouped queries. A row count of -1
 * and the total-summary invalid flag mark results still to be fetched, so that work happens on
 * first demand. Reset, ApplyFilter, sorting changes and row refreshes clear the matching caches
 * and rebuild the group tree. UpdateSortingAndSummaries writes the new sort, group and summary
 * expressions into the list state before the group tree is rebuilt, because the rebuild reads them
 * from there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using DevExpress.Data;
using Optima.Common.DataAccess;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.GridSupport;
using DataStorage;
using GridSummaryOptions;
using ListStateSupport;
using Aggregate = DevExpress.Data.Filtering.Aggregate;

namespace ServerModeGridData
{
    internal class ServerModeDataSource
    {
        protected IListDataProvider listDataProvider;
        /// <summary>
        /// The same provider object cast to its summary interface. It is null when the provider
        /// does not implement it, and then no summary queries are made and HasCustomCount always
        /// returns false.
        /// </summary>
        protected ISummaryProvider summaryProvider;
        protected IServerModeListDataViewer listDataViewer;
        protected IListState listState;

        /// <summary>
        /// Static, so one value is shared by every instance. LoadKeyPage fetches this many keys on
        /// each side of the requested index, which gives a page of up to 201 keys with the default
        /// of 100.
        /// </summary>
        private static int prefetchDistance = 100;

        private string[] fieldNames;
        /// <summary>
        /// Full rows indexed by their row key. The cache lives through key reloads, so a row found
        /// here may belong to a key whose position is no longer known.
        /// </summary>
        private IDictionary<object, DataRow> rowCache;
        /// <summary>
        /// Maps row position (under the current filter and key sort) to row key. Positions are
        /// filled sparsely as pages load.
        /// </summary>
        private KeyIndexStore<object> keys;
        /// <summary>
        /// Maps a value of the first sort column (or the key field) to the key of the first
        /// matching row. A null result from the provider is cached as well, so a miss is not
        /// queried again.
        /// </summary>
        private Dictionary<object, object> keyByValueCache;
        /// <summary>
        /// Nested cache of group flag, then level, then a string key, then an integer. It is
        /// written and read only through CacheSummary and GetCachedSummary, and it is replaced
        /// whenever keys are cleared.
        /// </summary>
        private Dictionary<bool, Dictionary<int, Dictionary<string, int>>> summaryCache;
        /// <summary>
        /// The sort descriptors last applied. CompareSortInfo diffs each new request against them,
        /// and grouping columns occupy the leading entries.
        /// </summary>
        private ICollection<ServerModeOrderDescriptor[]> currentSortInfo;
        private GridSummaryExpressionConverter summaryConverter;
        private ServerModeGridGroupInfo rootGroup;
        /// <summary>
        /// Number of grouping levels. In the group query result it is also the column index of the
        /// data row count, with group values in the columns before it.
        /// </summary>
        private int groupLevelCount;
        private IList<ServerModeSummaryDescriptor> groupSummaries;
        /// <summary>
        /// Positions in groupSummaries whose values must be re-queried. CompareSummaries replaces
        /// the list on each update, and RefreshGroupSummaries empties it after use.
        /// </summary>
        private ICollection<int> changedGroupSummaryIndexes;
        private IList<ServerModeSummaryDescriptor> totalSummaries;
        /// <summary>
        /// Positions in totalSummaries still to be fetched. CalculateTotalSummaries uses it when
        /// the full set is not invalid.
        /// </summary>
        private ICollection<int> changedTotalSummaryIndexes;
        /// <summary>
        /// Total summary results indexed by position in totalSummaries. ToSummaryList turns this
        /// into the list the grid sees.
        /// </summary>
        private Dictionary<int, object> totalSummaryValues;
        /// <summary>
        /// Starts true so that the first request fetches every total summary. It is set back to
        /// true whenever the filter, sort, rows or expressions change.
        /// </summary>
        private bool totalSummariesInvalid = true;
        /// <summary>
        /// Set once client-side calculation throws InvalidOperationException. After that, selection
        /// summaries go straight to the provider until InvalidateTotalSummaries clears the flag.
        /// </summary>
        private bool clientSummaryFailed;
        private ServerModeSummaryDescriptorEqualityComparer summaryComparer = new ServerModeSummaryDescriptorEqualityComparer();
        private SummaryCalculation.SummaryCalculator summaryCalculator;
        private IServerModeSummaryOptions summaryOptions;
        /// <summary>
        /// -1 means the count is unknown. GetRowCount then fetches it, either alone or together
        /// with the total summaries.
        /// </summary>
        private int rowCount = -1;
        /// <summary>
        /// Guards re-entry: CalculateTotalSummaries calls GetRowCount while filling values, and the
        /// nested call must take the plain count query instead of starting another summary fetch.
        /// </summary>
        private bool isCountingRows;
        /// <summary>
        /// Limits GetRowByIndex to one Reset-and-retry when a row cannot be loaded, preventing
        /// unbounded recursion.
        /// </summary>
        private bool isRetryingRowLoad;

        /// <summary>
        /// The viewer argument serves two roles. It supplies the field names and page size, and
        /// when it also implements the summary options interface, it switches summaries on. Without
        /// that interface, SummariesEnabled stays false.
        /// </summary>
        public ServerModeDataSource(IListDataProvider listDataProvider,
          IServerModeListDataViewer listSender, IListState proc)
        {
            this.listDataProvider = listDataProvider;
            summaryProvider = listDataProvider as ISummaryProvider;
            listDataViewer = listSender;
            summaryOptions = listSender as IServerModeSummaryOptions;
            listState = proc;
            summaryCalculator = new SummaryCalculation.SummaryCalculator();

            rowCache = new Dictionary<object, DataRow>();
            keys = new KeyIndexStore<object>();
            keyByValueCache = new Dictionary<object, object>();
            summaryCache = new Dictionary<bool, Dictionary<int, Dictionary<string, int>>>();
            summaryConverter = new GridSummaryExpressionConverter(listDataProvider as IDataProviderInfo);
            groupSummaries = new List<ServerModeSummaryDescriptor>();
            changedGroupSummaryIndexes = new List<int>();
            totalSummaries = new List<ServerModeSummaryDescriptor>();
            changedTotalSummaryIndexes = new List<int>();
            totalSummaryValues = new Dictionary<int, object>();
            fieldNames = listSender.FieldNames;

            // These handlers let the summary provider substitute custom expressions whenever the
            // converter builds sum, min, max, count or average-count expressions for a field.
            summaryConverter.DataProviderCustomSum += OnCustomSum;
            summaryConverter.DataProviderCustomMin += OnCustomMin;
            summaryConverter.DataProviderCustomMax += OnCustomMax;
            summaryConverter.DataProviderCustomCount += OnCustomCount;
            summaryConverter.DataProviderCustomCountForAvg += OnCustomCountForAvg;
        }

        /// <summary>
        /// The setter clamps values of zero or below to 1. For example, a value of 0 becomes 1, so
        /// a request for index 5 loads keys 4 to 6.
        /// </summary>
        internal static int PrefetchDistance
        {
            get
            {
                return prefetchDistance;
            }
            set
            {
                prefetchDistance = value <= 0 ? 1 : value;
            }
        }

        /// <summary>
        /// Only replaces the field list. Rows already in the cache keep the columns they were
        /// loaded with until a reset or reload clears them.
        /// </summary>
        internal string[] FieldNames
        {
            set
            {
                fieldNames = value;
            }
        }

        /// <summary>
        /// When the count is unknown and summaries are enabled but stale, the count is fetched in
        /// the same provider call as the total summaries, with a count expression placed first.
        /// Otherwise a plain count query runs. Either way the result is kept in rowCount until
        /// ResetRowCount sets it back to -1.
        /// </summary>
        internal int GetRowCount()
        {
            if (rowCount < 0)
            {
                if (!isCountingRows && totalSummariesInvalid && SummariesEnabled)
                {
                    isCountingRows = true;
                    try
                    {
                        CalculateTotalSummaries(true);
                    }
                    finally
                    {
                        isCountingRows = false;
                    }
                }
                else
                {
                    RefreshRowCount();
                }
            }

            return rowCount;
        }

        /// <summary>
        /// Returns null without querying when there is neither a sort nor a key field name.
        /// Otherwise the value is compared against the first sort column, with its direction
        /// stripped, or against the key field.
        /// </summary>
        internal object FindKeyByValue(object value)
        {
            if (listState.GetSortExpressions().Length == 0 && String.IsNullOrEmpty(listState.GetKeyFieldName()))
            {
                // No sort.
                return null;
            }

            object result;
            if (keyByValueCache.TryGetValue(value, out result))
            {
                return result;
            }

            // Try to find object key in recently loaded data.
            string columnName = listState.GetSortExpressions().Length > 0
                ? SortExpressionHelper.CutSortDirection(listState.GetSortExpressions()[0])
                : listState.GetKeyFieldName();

            // Only scans positions whose key and row are both already cached, so this pass issues
            // no loads. Equality uses object.Equals, so a boxed 5 and 5L do not match.
            for (int i = 0; i < GetRowCount(); i++)
            {
                object objKey;
                if (keys.TryGetValue(i, out objKey))
                {
                    DataRow row;
                    if (rowCache.TryGetValue(objKey, out row))
                    {
                        if (Equals(row[columnName], value))
                        {
                            return objKey;
                        }
                    }
                }
            }

            // Falls back to the provider with the current filter plus an equality test on the
            // column. The first match is taken in the current sort order, and even a null answer
            // is cached.
            string filter = GridFilterExpressionHelper.AddValueEqualityCheck(listState.FilterExpression, columnName, value);
            result = listDataProvider.GetFirstMatchingKey(filter, listState.GetSortExpressions());
            keyByValueCache[value] = result;

            return result;
        }

        /// <summary>
        /// Returns null for an index outside 0 to count-1. A missing key triggers a page load
        /// around the index.
        /// </summary>
        internal object GetKeyByIndex(int index)
        {
            return GetKeyAt(index, keys, GetRowCount());
        }
        /// <summary>
        /// Loads every key first when the number of cached keys differs from the row count. With
        /// ordered set, the keys come back sorted by position; otherwise they come in store
        /// enumeration order.
        /// </summary>
        internal virtual object[] GetKeys(bool ordered)
        {
            return ToKeyArray(keys, ordered);
        }


        /// <summary>
        /// A missing row triggers a batch load of uncached rows near the index. If the row is still
        /// absent, the data is assumed to have changed: all caches are reset and the lookup runs
        /// once more, and a second failure yields null.
        /// </summary>
        internal DataRow GetRowByIndex(int index)
        {
            DataRow res = null;
            if (index >= 0 && index < GetRowCount())
            {
                object objKey = GetKeyByIndex(index);
                if (objKey != null)
                {
                    bool rowFound = rowCache.TryGetValue(objKey, out res);
                    if (!rowFound)
                    {
                        LoadRowsAround(index);
                        rowFound = rowCache.TryGetValue(objKey, out res);
                        if (!rowFound)
                        {
                            if (!isRetryingRowLoad)
                            {
                                Reset();
                                isRetryingRowLoad = true;
                                res = GetRowByIndex(index);
                                isRetryingRowLoad = false;
                            }
                            else
                                res = null;
                        }
                    }
                }
            }
            return res;
        }
        /// <summary>
        /// A null key returns null. Rows the provider does not find are not cached, so a later call
        /// asks again.
        /// </summary>
        internal DataRow GetRowByKey(object key)
        {
            DataRow row = null;
            if (key != null)
            {
                if (!rowCache.TryGetValue(key, out row))
                {
                    row = listDataProvider.GetRowByKey(key, fieldNames);
                    if (row != null)
                    {
                        rowCache[key] = row;
                    }
                }
            }

            return row;
        }
        /// <summary>
        /// Returns int.MinValue when the key has no cached position and its row cannot be loaded.
        /// Otherwise it returns whatever FindKeyIndex computes.
        /// </summary>
        internal int GetIndexByKey(object key)
        {
            return FindKeyIndex(key, keys);
        }

        /// <summary>
        /// Always queries the provider with the current filter, replacing any cached count.
        /// </summary>
        internal void RefreshRowCount()
        {
            rowCount = listDataProvider.GetTotalCount(listState.FilterExpression);
        }

        /// <summary>
        /// Drops rows, value lookups and the summary cache, but keeps the key positions and row
        /// count. The next row access reloads data for the same positions.
        /// </summary>
        internal void ReloadData()
        {
            ClearRows();
            InvalidateTotalSummaries();
        }

        /// <summary>
        /// When exactly one row comes back, only that row is replaced. Key positions are then
        /// dropped because the row's sort position may have changed, and totals and groups are
        /// recomputed. Zero rows or several rows force a full Reset, which also re-counts.
        /// </summary>
        internal void RefreshRowByKey(object key)
        {
            DataTable dataTable = new DataTable();
            listDataProvider.LoadRows(dataTable, fieldNames, new[] { key });
            if (dataTable.Rows.Count == 1)
            {
                rowCache[key] = dataTable.Rows[0];
                ClearKeys();
                InvalidateTotalSummaries();
                RebuildGroupInfo();
                return;
            }

            Reset();
        }

        /// <summary>
        /// Rebuilds the total summary expressions for the current descriptors, for example after
        /// the null-handling option changes, and marks every total as needing a refetch.
        /// </summary>
        internal void UpdateSummaryExpressions()
        {
            InvalidateTotalSummaries();
            listState.SetTotalSummaryExpressions(summaryConverter.GetSummaryExpressions(totalSummaries, SummariesIgnoreNullValues));
        }
        /// <summary>
        /// The count is reset before RebuildGroupInfo so the rebuilt root group takes a freshly
        /// queried count. ClearKeys has already emptied the value lookups and the summary cache, so
        /// passing true to ClearRowCache leaves nothing behind.
        /// </summary>
        internal virtual void Reset()
        {
            ResetRowCount();
            ClearKeys();
            ClearRowCache(true);
            InvalidateTotalSummaries();
            RebuildGroupInfo();
        }
        /// <summary>
        /// The row cache is kept, since rows by key do not depend on the filter. Key positions are
        /// dropped, and the store is given the new filter. Passing false keeps the current row
        /// count.
        /// </summary>
        internal void ApplyFilter(bool resetRowCount)
        {
            if (resetRowCount)
                ResetRowCount();
            ClearKeys();
            keys.FilterExpression = listState.FilterExpression;
            InvalidateTotalSummaries();
            RebuildGroupInfo();
        }
        /// <summary>
        /// Diffs the new sort and summaries against the current ones and writes only changed
        /// expressions into the list state. Group-level or grouping changes, or group summary
        /// changes when the provider has custom summaries, rebuild the whole group tree. Other
        /// group summary changes re-query only the changed columns. Total summary changes are only
        /// recorded here and fetched lazily by CalculateTotalSummaries.
        /// </summary>
        internal void UpdateSortingAndSummaries(ICollection<ServerModeOrderDescriptor[]> sortInfo, string[] sortFieldNames, string[] groupFieldNames, int groupCount, ICollection<ServerModeSummaryDescriptor> groupSummaryItems, ICollection<ServerModeSummaryDescriptor> totalSummaryItems)
        {
            bool sortingChanged;
            bool groupingChanged;
            bool groupedColumnsChanged;

            CompareSortInfo(sortInfo, groupCount, out sortingChanged, out groupingChanged, out groupedColumnsChanged);

            var groupSummariesChanged = CompareSummaries(groupSummaries, groupSummaryItems, out changedGroupSummaryIndexes);
            var totalSummariesChanged = CompareSummaries(totalSummaries, totalSummaryItems, out changedTotalSummaryIndexes);

            if (sortingChanged)
            {
                currentSortInfo = sortInfo;
                listState.SetSortExpressions(GridSortExpressionConverter.GetOrderByClause(sortInfo));
                listState.SetSortFieldNames(sortFieldNames);
                OnSortingChanged();
            }
            if (groupedColumnsChanged || groupingChanged)
            {
                listState.SetGroupByExpressions(GridSortExpressionConverter.GetGroupByClause(sortInfo, groupCount));
                if (groupedColumnsChanged)
                    groupLevelCount = groupCount;
                if (groupingChanged)
                {
                    listState.SetGroupSortExpressions(GridSortExpressionConverter.GetOrderByClause(sortInfo, groupCount));
                    listState.SetGroupFieldNames(groupFieldNames);
                }
            }
            if (groupSummariesChanged)
            {
                groupSummaries = groupSummaryItems.ToList();
                listState.SetGroupSummaryExpressions(summaryConverter.GetSummaryExpressions(groupSummaryItems, SummariesIgnoreNullValues));
            }
            if (totalSummariesChanged)
            {
                totalSummaries = totalSummaryItems.ToList();
                listState.SetTotalSummaryExpressions(summaryConverter.GetSummaryExpressions(totalSummaryItems, SummariesIgnoreNullValues));
            }
            // Tested on the changed-index list rather than on groupSummariesChanged, because a
            // descriptor that changed to one producing no value adds no index and needs no query.
            bool summaryChanged = changedGroupSummaryIndexes.Count > 0;
            if (groupedColumnsChanged || groupingChanged || (summaryChanged && summaryProvider != null && summaryProvider.HasCustomSummaries))
                RebuildGroupInfo();
            else if (summaryChanged)
                RefreshGroupSummaries();
        }
        /// <summary>
        /// A null group stands for the root. The root exists only after RebuildGroupInfo has run at
        /// least once.
        /// </summary>
        internal List<ListSourceGroupInfo> GetChildGroups(ListSourceGroupInfo group)
        {
            ServerModeGridGroupInfo groupToGroup = (ServerModeGridGroupInfo)group;
            if (groupToGroup == null)
                return rootGroup.ChildrenGroups;
            return groupToGroup.ChildrenGroups;
        }
        /// <summary>
        /// Asks for the count together with the summaries only when the count is unknown and
        /// summaries are on, which saves a separate count query.
        /// </summary>
        internal List<object> GetTotalSummaryValues()
        {
            var needCountRecalc = rowCount < 0 && SummariesEnabled;
            return CalculateTotalSummaries(needCountRecalc);
        }
        /// <summary>
        /// With totals invalid, every expression from the list state is queried. Otherwise only the
        /// changed positions are queried and merged into the existing values. With countIsRequired,
        /// a count expression is inserted at position 0, read into rowCount and removed before the
        /// values are matched to summaries. When summaries are disabled, pending partial changes
        /// become full invalidation, so re-enabling refetches everything.
        /// </summary>
        internal List<object> CalculateTotalSummaries(bool countIsRequired)
        {
            if ((SummariesEnabled && (totalSummariesInvalid || changedTotalSummaryIndexes.Count > 0)) || countIsRequired)
            {
                IList<object> values = null;
                bool refreshCount = countIsRequired;
                bool summariesLoaded = false;
                if (totalSummariesInvalid)
                {
                    totalSummaryValues.Clear();
                }
                if (summaryProvider != null && totalSummaries != null && totalSummaries.Count > 0)
                {
                    IList<Optima.Common.DataAccess.SummaryExpression> list;
                    if (totalSummariesInvalid)
                        list = new List<Optima.Common.DataAccess.SummaryExpression>(listState.GetTotalSummaryExpressions());
                    else
                    {
                        var summariesForRefresh = SelectSummaries(totalSummaries, changedTotalSummaryIndexes);

                        list = summaryConverter.GetSummaryExpressions(summariesForRefresh, SummariesIgnoreNullValues);
                    }

                    // If no summary expressions remain, the count still has to come from
                    // somewhere. refreshCount stays set, and the plain count query below runs.
                    if (list.Count > 0)
                    {
                        if (countIsRequired)
                            list.Insert(0, summaryProvider.GetCountExpression());
                        values = summaryProvider.GetSummary(list, listState.FilterExpression);
                        if (countIsRequired)
                        {
                            rowCount = Convert.ToInt32(values[0]);
                            values.RemoveAt(0);
                        }

                        refreshCount = false;
                    }
                    summariesLoaded = true;
                }
                if (refreshCount)
                    RefreshRowCount();
                if (summariesLoaded)
                {
                    if (totalSummariesInvalid)
                    {
                        // GetRowCount is valid here because rowCount was either set from the
                        // combined query or refreshed just above. Non-custom Count summaries take
                        // this number directly.
                        FillTotalSummaryValues(totalSummaryValues, values, GetRowCount());
                        totalSummariesInvalid = false;
                    }
                    else
                    {
                        FillSummaryValues(totalSummaryValues, values, GetRowCount(), changedTotalSummaryIndexes);
                        changedTotalSummaryIndexes.Clear();
                    }
                }
            }
            else if (!SummariesEnabled && changedTotalSummaryIndexes.Count > 0)
            {
                totalSummariesInvalid = true;
                changedTotalSummaryIndexes.Clear();
            }

            return ToSummaryList(totalSummaries, totalSummaryValues);
        }
        /// <summary>
        /// The values are row keys. With descendingIndexesOrder false, the summaries cover exactly
        /// those rows. With it true, they cover every row except those keys, so the row count
        /// becomes total minus the number of keys, e.g. 500 - 3 = 497.
        /// </summary>
        internal List<object> GetSummaryValues(object[] values, bool descendingIndexesOrder)
        {
            Dictionary<int, object> dictionary = new Dictionary<int, object>();
            if (summaryProvider != null && totalSummaries != null && totalSummaries.Count > 0)
            {
                IList<object> summary = null;
                if (values.Length > 0)
                {
                    bool calculated = false;
                    // Client-side calculation is tried for every inclusive request, and for
                    // exclusive ones only with more than 1024 keys. Smaller exclusions are left to
                    // the provider's keyed summary query.
                    if (values.Length > 1024 || !descendingIndexesOrder)
                    {
                        if (!clientSummaryFailed)
                        {
                            try
                            {
                                summary = CalculateClientSummaries(totalSummaries, values, descendingIndexesOrder);
                                calculated = true;
                            }
                            catch (System.InvalidOperationException)
                            {
                                clientSummaryFailed = true;
                            }
                        }
                    }
                    if (!calculated)
                    {
                        if (listState.GetTotalSummaryExpressions().Count > 0)
                            summary = summaryProvider.GetSummary(listState.GetTotalSummaryExpressions(), listState.FilterExpression, values, !descendingIndexesOrder);
                        else
                            summary = new object[] { };
                    }
                }
                else
                {
                    // An empty inclusive selection gives 0 for Count and Sum and an empty string
                    // for every other type. An empty exclusion is simply the full set, so it
                    // reuses the cached totals.
                    if (!descendingIndexesOrder)
                    {
                        for (int i = 0; i < totalSummaries.Count; i++)
                        {
                            ServerModeSummaryDescriptor itemSummary = totalSummaries[i];
                            switch (itemSummary.SummaryType)
                            {
                                case Aggregate.Count:
                                case Aggregate.Sum:
                                    dictionary.Add(i, 0);
                                    break;
                                default:
                                    dictionary.Add(i, String.Empty);
                                    break;
                            }
                        }
                        return ToSummaryList(totalSummaries, dictionary);
                    }
                    else
                    {
                        return GetTotalSummaryValues();
                    }
                }

                // A null result from either path falls back to the unrestricted totals under the
                // current filter.
                if (summary == null)
                {
                    summary = summaryProvider.GetSummary(listState.GetTotalSummaryExpressions(), listState.FilterExpression);
                }

                int summaryRowCount = descendingIndexesOrder ? GetRowCount() - values.Length : values.Length;
                FillTotalSummaryValues(dictionary, summary, summaryRowCount);
            }

            return ToSummaryList(totalSummaries, dictionary);
        }
        /// <summary>
        /// Puts null at a position when no value was computed, or when the descriptor has no
        /// expression and is not a Count. The result always has one entry per descriptor.
        /// </summary>
        private List<object> ToSummaryList(IList<ServerModeSummaryDescriptor> summaries, Dictionary<int, object> counts)
        {
            List<object> list = new List<object>(summaries.Count);
            for (int i = 0; i < summaries.Count; i++)
            {
                ServerModeSummaryDescriptor summaryDescriptor = summaries[i];
                object item;
                if (counts.TryGetValue(i, out item) && (summaryDescriptor.SummaryExpression != null || summaryDescriptor.SummaryType == Aggregate.Count))
                {
                    list.Add(item);
                }
                else
                {
                    list.Add(null);
                }
            }

            return list;
        }

        /// <summary>
        /// Uses the schema of any cached row to avoid a query. Only when the cache is empty does it
        /// ask the provider for the columns of the current field names.
        /// </summary>
        internal DataColumnCollection GetDataColumns()
        {
            if (rowCache.Count > 0)
            {
                DataRow cachedRow = rowCache.Values.First();
                return cachedRow.Table.Columns;
            }

            return listDataProvider.GetDataColumnCollection(fieldNames);
        }
        /// <summary>
        /// Bypasses every cache and loads the whole filtered set in key sort order into a new
        /// table, returned as that table's list view.
        /// </summary>
        internal IList GetAllData()
        {
            DataTable table = new DataTable();
            listDataProvider.LoadAllData(table, fieldNames, listState.FilterExpression,
              listState.GetKeySortExpressions(), false);

            return ((IListSource)table).GetList();
        }
        /// <summary>
        /// Returns the runtime type of a key, not of a row. With no keys cached it loads position
        /// 0; otherwise it takes the store's first enumerated entry. It returns null for an empty
        /// list.
        /// </summary>
        internal Type GetRowType()
        {
            object firstObjKey;
            if (keys.Count == 0)
            {
                firstObjKey = GetKeyByIndex(0);
            }
            else
            {
                firstObjKey = keys.First().Value;
            }

            if (firstObjKey == null)
            {
                return null;
            }

            return firstObjKey.GetType();
        }

        /// <summary>
        /// Returns null when any of the three levels has no entry.
        /// </summary>
        internal int? GetCachedSummary(bool isGroup, int level, string key)
        {
            Dictionary<int, Dictionary<string, int>> dictionary;
            Dictionary<string, int> dictionary2;
            int value;

            if (summaryCache.TryGetValue(isGroup, out dictionary) && dictionary.TryGetValue(level, out dictionary2) && dictionary2.TryGetValue(key, out value))
            {
                return new int?(value);
            }

            return null;
        }

        /// <summary>
        /// Creates the missing group-flag and level dictionaries on the way down. An existing value
        /// for the same key is overwritten.
        /// </summary>
        internal void CacheSummary(bool isGroup, int level, string key, int value)
        {
            Dictionary<int, Dictionary<string, int>> dictionary;

            if (!summaryCache.TryGetValue(isGroup, out dictionary))
            {
                summaryCache[isGroup] = new Dictionary<int, Dictionary<string, int>>();
                summaryCache[isGroup][level] = new Dictionary<string, int>();
                summaryCache[isGroup][level][key] = value;
                return;
            }

            Dictionary<string, int> dictionary2;
            if (!dictionary.TryGetValue(level, out dictionary2))
            {
                dictionary[level] = new Dictionary<string, int>();
            }

            dictionary[level][key] = value;
        }
        /// <summary>
        /// Caches the found row under its key, but records no position for it in the key store.
        /// </summary>
        internal DataRow FindFirstRow(string filter)
        {
            DataRow dataRow = listDataProvider.GetFirstMatchingRow(fieldNames, filter, listState.GetKeySortExpressions());
            if (dataRow != null)
            {
                object rowKey = listDataProvider.GetRowKey(dataRow);
                if (rowKey != null)
                {
                    rowCache[rowKey] = dataRow;
                }
            }

            return dataRow;
        }



        /// <summary>
        /// A store counts as complete when it holds exactly as many entries as the current row
        /// count.
        /// </summary>
        protected virtual bool IsKeyCountCurrent(KeyIndexStore<object> store)
        {
            return store.Count == GetRowCount();
        }
        protected object[] ToKeyArray(KeyIndexStore<object> store, bool ordered)
        {
            if (!IsKeyCountCurrent(store))
            {
                LoadAllKeys(store);
            }

            if (ordered)
            {
                return store.OrderBy(pair => pair.Key).Select(pair => pair.Value).ToArray();
            }

            return store.Values.ToArray();
        }

        /// <summary>
        /// When the position is not cached, the row is fetched, its position is asked of the
        /// provider, and the key page around that position is loaded so that neighbouring lookups
        /// hit the cache. int.MinValue means the row was not found.
        /// </summary>
        protected int FindKeyIndex(object key, KeyIndexStore<object> store)
        {
            int num;
            if (!store.TryGetIndex(key, out num))
            {
                num = int.MinValue;
                DataRow dataRow = GetRowByKey(key);
                if (dataRow != null)
                {
                    num = FindRowIndex(dataRow, store);
                    if (num >= 0)
                    {
                        LoadKeyPage(num, GetRowCount(), store, false);
                    }
                }
            }

            return num;
        }
        /// <summary>
        /// The position is computed by the provider under the current filter and sort. Subclasses
        /// can override this.
        /// </summary>
        protected virtual int FindRowIndex(DataRow row, KeyIndexStore<object> store)
        {
            return listDataProvider.GetRowIndex(row, listState.FilterExpression, listState.GetSortExpressions());
        }
        /// <summary>
        /// After a page load the position can still be missing when the data changed underneath. In
        /// that case null is returned rather than retrying.
        /// </summary>
        protected object GetKeyAt(int index, KeyIndexStore<object> store, int count)
        {
            if (index < 0 || index >= count)
                return null;

            if (!store.ContainsKey(index))
            {
                LoadKeyPage(index, count, store, false);
                if (!store.ContainsKey(index))
                {
                    // This could happen if we've just got a modified data source
                    // (we don't concern about the situation when a row with index "index" doesn't exist at all).
                    return null;
                }
            }

            return store[index];
        }

        /// <summary>
        /// Keys are written into store by position. When store is a separate object that compares
        /// equal to keys, the same keys are copied into keys too, so both stay in step.
        /// </summary>
        protected virtual void LoadAllKeys(KeyIndexStore<object> store)
        {
            DataTable allKeys = listDataProvider.GetAllKeys(listState.FilterExpression, listState.GetKeySortExpressions());
            bool equals = ((object)keys != (object)store) && keys.Equals(store);
            for (int i = 0; i < allKeys.Rows.Count; i++)
            {
                store[i] = listDataProvider.GetRowKey(allKeys.Rows[i]);
                if (equals)
                    keys[i] = store[i];
            }
        }

        /// <summary>
        /// The page is clamped to the known rows. For example, with distance 100 and 300 rows,
        /// index 250 loads 150 to 299 (150 keys), and index 0 loads 0 to 100. A negative size means
        /// the index lies well beyond the current count, say index 200 with 50 rows. That case
        /// resets everything and retries once, and returns 0 if the size is still negative.
        /// </summary>
        protected virtual int LoadKeyPage(int index, int count, KeyIndexStore<object> store, bool isRetry = false)
        {
            int firstIndex = Math.Max(index - prefetchDistance, 0);
            int lastIndex = Math.Min(index + prefetchDistance, GetRowCount() - 1);
            int pageSize = lastIndex - firstIndex + 1;
            if (pageSize < 0)
            {
                if (!isRetry)
                {
                    // The list has changed (perhaps, it has become smaller), so reset all the data and prepare it again.
                    Reset();
                    return LoadKeyPage(index, count, store, true);
                }

                return 0;
            }

            IList<object> keyPage = listDataProvider.GetKeyPage(firstIndex, pageSize, listState.FilterExpression, listState.GetKeySortExpressions());
            // The same mirroring as in LoadAllKeys: a distinct store that equals keys also has the
            // page copied into keys.
            bool equals = ((object)keys != (object)store) && keys.Equals(store);
            for (int i = 0; i < keyPage.Count; i++)
            {
                store[firstIndex + i] = keyPage[i];
                if (equals)
                    keys[firstIndex + i] = keyPage[i];
            }

            return keyPage.Count;
        }

        /// <summary>
        /// Positions depend on the order, so all keys are dropped. Cached rows stay valid by key
        /// and are kept.
        /// </summary>
        protected virtual void OnSortingChanged()
        {
            ClearKeys();
            keys.SetSortExpressions(listState.GetKeySortExpressions());
        }

        /// <summary>
        /// Summaries are off when the viewer provides no summary options.
        /// </summary>
        private bool SummariesEnabled
        {
            get
            {
                return summaryOptions != null && summaryOptions.SummariesEnabled;
            }
        }

        /// <summary>
        /// Defaults to ignoring nulls when no options are available.
        /// </summary>
        private bool SummariesIgnoreNullValues
        {
            get
            {
                return summaryOptions == null || summaryOptions.SummariesIgnoreNullValues;
            }
        }
        private bool HasSummaryFilter
        {
            get
            {
                return summaryProvider != null && !string.IsNullOrEmpty(summaryProvider.SummaryFilter.FilterExpression);
            }
        }
        /// <summary>
        /// When nulls are ignored or a summary filter applies, the number of rows in a group is the
        /// wrong divisor. Each average sum then comes with its own count column.
        /// </summary>
        private bool RowCountForAverageRequired
        {
            get
            {
                return SummariesIgnoreNullValues || HasSummaryFilter;
            }
        }

        /// <summary>
        /// Without grouping, the root is a single flat group at level -1 holding every row. With
        /// grouping, one table row is returned per lowest-level group. Its columns hold the group
        /// values, then the data row count, then the summary columns.
        /// </summary>
        private void RebuildGroupInfo()
        {
            rootGroup = new ServerModeGridGroupInfo();
            if (listState.GetGroupByExpressions().Length == 0)
            {
                rootGroup.ChildDataRowCount = GetRowCount();
                rootGroup.ChildrenGroups = new List<ListSourceGroupInfo>();
                rootGroup.StartIndex = 0;
                rootGroup.GroupValue = null;
                rootGroup.Level = -1;
                return;
            }

            DataTable tbl = new DataTable();

            listDataProvider.GetGroupInfo(tbl, listState.GetGroupByExpressions(),
              listState.FilterExpression, listState.GetGroupSortExpressions(), listState.GetGroupFieldNames(), listState.GetGroupSummaryExpressions(), false);
            int rowIndex = 0;
            int startIndex = 0;

            FillGroupInfo(rootGroup, -1, ref rowIndex, tbl, ref startIndex);
        }
        /// <summary>
        /// Consumes table rows depth-first and in order, one per lowest-level group. startIndex
        /// accumulates data row counts so each group starts where the previous one ended. For
        /// example, rows (A,x,3), (A,y,2), (B,z,4) with two levels give A at 0 with 5 rows (x at 0,
        /// y at 3) and B at 5 with 4 rows.
        /// </summary>
        private void FillGroupInfo(ServerModeGridGroupInfo groupInfo, int level, ref int rowIndex, DataTable groupsInfo, ref int startIndex)
        {
            if (rowIndex >= groupsInfo.Rows.Count)
                return;
            DataRow row = groupsInfo.Rows[rowIndex];

            groupInfo.Level = level;
            groupInfo.StartIndex = startIndex;
            groupInfo.GroupValue = level < 0 ? null : row[level];
            int childLevel = level + 1;
            int firstRowIndex = rowIndex;
            groupInfo.ChildrenGroups = new List<ListSourceGroupInfo>();
            if (rowIndex >= groupsInfo.Rows.Count)
            {
                groupInfo.ChildDataRowCount = 0;
            }
            else
            {
                if (childLevel < groupLevelCount)
                {
                    // A group keeps taking children while it is the root, has no child yet, or the
                    // next row matches the first row's values on every level up to its own. The
                    // first non-matching row ends the group.
                    while (rowIndex < groupsInfo.Rows.Count && (groupInfo.ChildrenGroups.Count == 0 || level < 0 || SameGroupValues(groupsInfo.Rows[firstRowIndex], groupsInfo.Rows[rowIndex], level)))
                    {
                        ServerModeGridGroupInfo serverModeGridGroupInfo = new ServerModeGridGroupInfo();
                        FillGroupInfo(serverModeGridGroupInfo, childLevel, ref rowIndex, groupsInfo, ref startIndex);
                        groupInfo.ChildDataRowCount += serverModeGridGroupInfo.ChildDataRowCount;
                        groupInfo.ChildrenGroups.Add(serverModeGridGroupInfo);
                    }
                }
                else
                {
                    // At the lowest level, the column right after the group values holds that
                    // group's data row count.
                    int dataRowCount = Convert.ToInt32(row[groupLevelCount]);
                    groupInfo.ChildDataRowCount = dataRowCount;
                    startIndex += dataRowCount;
                    rowIndex++;
                }
            }

            // Summaries are set after the children are filled, because parent values are
            // aggregated from the children. The root at level -1 gets none here.
            if (level >= 0)
            {
                SetGroupSummaries(groupInfo, row, groupLevelCount + 1);
            }
        }
        private void SetGroupSummaries(ServerModeGridGroupInfo groupInfo, DataRow groupRow, int summaryStartIndex)
        {
            CalculateGroupSummaries(groupInfo, groupRow, summaryStartIndex, Enumerable.Range(0, groupSummaries.Count));
        }
        /// <summary>
        /// Leaf groups read consecutive summary columns from their table row. An average reads its
        /// sum, then a count column when one is required. A custom count reads one column, and a
        /// plain count uses the group's row count without reading a column. Parents aggregate from
        /// their children's stored values instead. The positional lists SumsForAverage,
        /// CountsForAverage and CustomCounts follow the order of the given indexes, so parent and
        /// children must use the same index list.
        /// </summary>
        private void CalculateGroupSummaries(ServerModeGridGroupInfo groupInfo, DataRow groupRow, int summaryStartIndex, IEnumerable<int> addedSummariesIndexes)
        {
            groupInfo.SumsForAverage.Clear();
            groupInfo.CountsForAverage.Clear();
            groupInfo.CustomCounts.Clear();
            List<object> list;
            if (groupInfo.ChildrenGroups.Count == 0)
            {
                foreach (int index in addedSummariesIndexes)
                {
                    var descriptor = groupSummaries[index];

                    switch (descriptor.SummaryType)
                    {
                        case Aggregate.Avg:
                        {
                            bool rowCountForAvgRequired = RowCountForAverageRequired || HasCustomCount(descriptor);
                            IConvertible convertible = groupRow[summaryStartIndex] as IConvertible;
                            // A null or DBNull sum still reads the count column. This keeps the
                            // column position in step and lets the parent add a count with a zero
                            // sum.
                            if (convertible != null && !Equals(convertible, DBNull.Value))
                            {
                                double sum = Convert.ToDouble(convertible);
                                // For example, a sum of 30 with a count column of 4 gives 7.5.
                                // When no count column is required, the group's 5 rows would give
                                // 6.
                                int count = rowCountForAvgRequired ? Convert.ToInt32(groupRow[++summaryStartIndex]) : groupInfo.ChildDataRowCount;
                                if (count > 0)
                                {
                                    groupInfo.SummaryValuesByIndex[index] = sum / (double)count;
                                }
                                else
                                {
                                    groupInfo.SummaryValuesByIndex[index] = null;
                                }
                                groupInfo.SumsForAverage.Add(sum);
                                if (rowCountForAvgRequired)
                                {
                                    groupInfo.CountsForAverage.Add(count);
                                }
                            }
                            else
                            {
                                groupInfo.SummaryValuesByIndex[index] = convertible;
                                groupInfo.SumsForAverage.Add(0.0);
                                if (rowCountForAvgRequired)
                                {
                                    IConvertible countValue = groupRow[++summaryStartIndex] as IConvertible;
                                    int count = countValue == null || Equals(countValue, DBNull.Value) ? 0 : Convert.ToInt32(countValue);
                                    groupInfo.CountsForAverage.Add(count);
                                }
                            }
                            summaryStartIndex++;
                            break;
                        }
                        case Aggregate.Count:
                        {
                            if (HasCustomCount(descriptor))
                            {
                                int customCount = Convert.ToInt32(groupRow[summaryStartIndex]);
                                groupInfo.SummaryValuesByIndex[index] = customCount;
                                groupInfo.CustomCounts.Add(customCount);
                                summaryStartIndex++;
                            }
                            else
                                groupInfo.SummaryValuesByIndex[index] = groupInfo.ChildDataRowCount;
                            break;
                        }
                        case Aggregate.Max:
                        case Aggregate.Min:
                        case Aggregate.Sum:
                            groupInfo.SummaryValuesByIndex[index] = groupRow[summaryStartIndex];
                            summaryStartIndex++;
                            break;
                        default:
                            groupInfo.SummaryValuesByIndex[index] = null;
                            break;
                    }
                }
            }
            else
            {
                int averageIndex = 0;
                int averageCountIndex = 0;
                int customCountIndex = 0;
                foreach (int index in addedSummariesIndexes)
                {
                    ServerModeSummaryDescriptor descriptor = groupSummaries[index];
                    switch (descriptor.SummaryType)
                    {
                        // Adds up the children's sums and counts at the same average position. For
                        // example, children with (30, 4) and (10, 1) give 40 / 5 = 8. A zero count
                        // yields null.
                        case Aggregate.Avg:
                        {
                            double sum = 0.0;

                            bool rowCountForAvgRequired = RowCountForAverageRequired || HasCustomCount(descriptor);
                            int count = rowCountForAvgRequired ? 0 : groupInfo.ChildDataRowCount;
                            foreach (ServerModeGridGroupInfo childGroup in groupInfo.ChildrenGroups)
                            {
                                sum += childGroup.SumsForAverage[averageIndex];
                                if (rowCountForAvgRequired)
                                {
                                    count += childGroup.CountsForAverage[averageCountIndex];
                                }
                            }
                            if (count > 0)
                            {
                                groupInfo.SummaryValuesByIndex[index] = sum / (double)count;
                            }
                            else
                            {
                                groupInfo.SummaryValuesByIndex[index] = null;
                            }
                            groupInfo.SumsForAverage.Add(sum);
                            if (rowCountForAvgRequired)
                            {
                                groupInfo.CountsForAverage.Add(count);
                                averageCountIndex++;
                            }

                            summaryStartIndex++;
                            averageIndex++;
                            break;
                        }
                        case Aggregate.Count:
                        {
                            if (HasCustomCount(descriptor))
                            {
                                int customCount = 0;
                                foreach (ServerModeGridGroupInfo childGroup in groupInfo.ChildrenGroups)
                                {
                                    customCount += childGroup.CustomCounts[customCountIndex];
                                }
                                groupInfo.SummaryValuesByIndex[index] = customCount;
                                groupInfo.CustomCounts.Add(customCount);
                                customCountIndex++;
                            }
                            else
                                groupInfo.SummaryValuesByIndex[index] = groupInfo.ChildDataRowCount;
                            break;
                        }
                        // Values that are not IComparable are skipped, and with no comparable
                        // child value the result is null.
                        case Aggregate.Max:
                            {
                                IComparable maxValue = null;
                                foreach (ServerModeGridGroupInfo childGroup in groupInfo.ChildrenGroups)
                                {
                                    object obj;
                                    if (childGroup.SummaryValuesByIndex.TryGetValue(index, out obj))
                                    {
                                        IComparable comparable = obj as IComparable;
                                        if (comparable != null && (maxValue == null || comparable.CompareTo(maxValue) > 0))
                                        {
                                            maxValue = comparable;
                                        }
                                    }
                                }
                                groupInfo.SummaryValuesByIndex[index] = maxValue;
                                summaryStartIndex++;
                            }
                            break;
                        case Aggregate.Min:
                            {
                                IComparable minValue = null;
                                foreach (ServerModeGridGroupInfo childGroup in groupInfo.ChildrenGroups)
                                {
                                    object obj;
                                    if (childGroup.SummaryValuesByIndex.TryGetValue(index, out obj))
                                    {
                                        IComparable comparable = obj as IComparable;
                                        if (comparable != null && (minValue == null || comparable.CompareTo(minValue) < 0))
                                        {
                                            minValue = comparable;
                                        }
                                    }
                                }
                                groupInfo.SummaryValuesByIndex[index] = minValue;
                                summaryStartIndex++;
                            }
                            break;
                        // The result is always a double. It is 0.0 when no child has a convertible
                        // non-null value.
                        case Aggregate.Sum:
                            {
                                double sum = 0.0;
                                foreach (ServerModeGridGroupInfo childGroup in groupInfo.ChildrenGroups)
                                {
                                    object obj;
                                    if (childGroup.SummaryValuesByIndex.TryGetValue(index, out obj))
                                    {
                                        IConvertible convertible = obj as IConvertible;
                                        if (convertible != null && (object)convertible != DBNull.Value)
                                        {
                                            sum += Convert.ToDouble(convertible);
                                        }
                                    }
                                }
                                groupInfo.SummaryValuesByIndex[index] = sum;
                                summaryStartIndex++;
                                break;
                            }
                        default:
                            groupInfo.SummaryValuesByIndex[index] = null;
                            break;
                    }
                }
            }
            list = ToSummaryList(groupSummaries, groupInfo.SummaryValuesByIndex);
            groupInfo.SetSummary(list);
        }
        /// <summary>
        /// Queries group info with only the changed summary expressions and walks the existing
        /// tree, reading those values from column 0 onward. No table rows are fetched when no
        /// changed summary needs a query, for example a plain count, which reads no column. Nothing
        /// runs for an empty group tree.
        /// </summary>
        private void RefreshGroupSummaries()
        {
            if (changedGroupSummaryIndexes.Count > 0 && rootGroup != null && rootGroup.ChildrenGroups.Count > 0)
            {
                DataTable tbl = new DataTable();
                var summariesForRefresh = SelectSummaries(groupSummaries, changedGroupSummaryIndexes);
                IList<Optima.Common.DataAccess.SummaryExpression> list = summaryConverter.GetSummaryExpressions(summariesForRefresh, SummariesIgnoreNullValues);
                if (list.Count > 0)
                {
                    listDataProvider.GetGroupInfo(tbl, listState.GetGroupByExpressions(),
                    listState.FilterExpression, listState.GetGroupSortExpressions(), listState.GetGroupFieldNames(), list, true);
                }
                int rowIndex = 0;
                UpdateGroupSummaries(rootGroup, tbl, ref rowIndex);
                changedGroupSummaryIndexes.Clear();
            }
        }
        /// <summary>
        /// Post-order, so children are recalculated before their parent aggregates them. rowIndex
        /// advances only at the lowest group level, matching one table row per leaf group. Unlike
        /// FillGroupInfo, the root is also recalculated here.
        /// </summary>
        private void UpdateGroupSummaries(ServerModeGridGroupInfo groupInfo, DataTable groupsInfo, ref int rowIndex)
        {
            var newGroupRow = groupsInfo.Rows.Count > 0 ? groupsInfo.Rows[rowIndex] : null;
            foreach (ListSourceGroupInfo group in groupInfo.ChildrenGroups)
            {
                ServerModeGridGroupInfo groupToGroup = (ServerModeGridGroupInfo)group;
                UpdateGroupSummaries(groupToGroup, groupsInfo, ref rowIndex);
            }
            if (groupInfo.Level == groupLevelCount - 1)
            {
                rowIndex++;
            }
            CalculateGroupSummaries(groupInfo, newGroupRow, 0, changedGroupSummaryIndexes);
        }
        /// <summary>
        /// Compares the group value columns from level down to 0. Strings match ignoring case, and
        /// all other values use object.Equals.
        /// </summary>
        private bool SameGroupValues(DataRow rowA, DataRow rowB, int level)
        {
            for (int i = level; i >= 0; i--)
            {
                object obj = rowA[i];
                object obj2 = rowB[i];
                if (obj is string && obj2 is string)
                {
                    if (!string.Equals((string)obj, (string)obj2, StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }
                }
                else if (!Equals(obj, obj2))
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Grouping columns are the leading entries of the sort list. A changed level count changes
        /// both grouping flags. A different list length always changes sorting, and it also changes
        /// grouping if any of the leading group entries differs. For an equal length, the first
        /// differing entry decides. For example, with one group level, [A,B] to [A,C] changes only
        /// sorting, but [A,B] to [D,B] changes grouping too.
        /// </summary>
        private void CompareSortInfo(ICollection<ServerModeOrderDescriptor[]> sortByItems, int groupLevels, out bool sortingChanged, out bool groupingChanged, out bool groupedColumnsChanged)
        {
            groupedColumnsChanged = groupLevelCount != groupLevels;
            groupingChanged = groupedColumnsChanged;
            if (currentSortInfo == null || currentSortInfo.Count == 0)
            {
                sortingChanged = sortByItems != null && sortByItems.Count > 0;
                return;
            }
            if (sortByItems == null || sortByItems.Count == 0)
            {
                sortingChanged = true;
                return;
            }
            if (currentSortInfo.Count != sortByItems.Count)
            {
                sortingChanged = true;
                if (!groupedColumnsChanged)
                {
                    for (int i = 0; i < groupLevels; i++)
                    {
                        ServerModeOrderDescriptor[] currentDescriptor = currentSortInfo.ElementAt(i);
                        ServerModeOrderDescriptor[] newDescriptor = sortByItems.ElementAt(i);
                        if (!GridSortInfoComparer.Equals(currentDescriptor, newDescriptor))
                        {
                            groupingChanged = true;
                            break;
                        }
                    }
                    return;
                }
            }
            else
            {
                sortingChanged = false;
                for (int j = 0; j < sortByItems.Count; j++)
                {
                    ServerModeOrderDescriptor[] currentDescriptor = currentSortInfo.ElementAt(j);
                    ServerModeOrderDescriptor[] newDescriptor = sortByItems.ElementAt(j);
                    if (!GridSortInfoComparer.Equals(currentDescriptor, newDescriptor))
                    {
                        sortingChanged = true;
                        if (j >= groupLevels)
                        {
                            break;
                        }
                        groupingChanged = true;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// A different count marks every new position as changed. Otherwise descriptors are
        /// compared pairwise by position, and only changed positions whose new descriptor yields a
        /// value (has an expression or is a Count) are reported. For example, [Sum(X), Max(Y)] to
        /// [Sum(X), Min(Y)] reports position 1.
        /// </summary>
        private bool CompareSummaries(ICollection<ServerModeSummaryDescriptor> currentSummaryItems, ICollection<ServerModeSummaryDescriptor> summaryItems, out ICollection<int> addedSummariesIndexes)
        {
            if (currentSummaryItems.Count != summaryItems.Count)
            {
                addedSummariesIndexes = Enumerable.Range(0, summaryItems.Count).ToList<int>();
                return true;
            }
            bool changed = false;
            addedSummariesIndexes = new List<int>();
            IList<ServerModeSummaryDescriptor> list = currentSummaryItems.ToList<ServerModeSummaryDescriptor>();
            IList<ServerModeSummaryDescriptor> list2 = summaryItems.ToList<ServerModeSummaryDescriptor>();
            for (int i = 0; i < list.Count; i++)
            {
                ServerModeSummaryDescriptor serverModeSummaryDescriptor = list[i];
                ServerModeSummaryDescriptor y = list2[i];
                if (!summaryComparer.Equals(serverModeSummaryDescriptor, y))
                {
                    changed = true;
                    if (y.SummaryExpression != null || y.SummaryType == Aggregate.Count)
                    {
                        addedSummariesIndexes.Add(i);
                    }
                }
            }
            return changed;
        }

        /// <summary>
        /// Fetches all the missing rows near the index in one provider call and caches each one
        /// under the key the provider reports for it.
        /// </summary>
        private void LoadRowsAround(int index)
        {
            object[] values = GetKeysToLoad(index);
            DataTable tbl = new DataTable();
            listDataProvider.LoadRows(tbl, fieldNames, values);
            foreach (DataRow dr in tbl.Rows)
            {
                object id = listDataProvider.GetRowKey(dr);
                rowCache[id] = dr;
            }
        }
        /// <summary>
        /// Collects uncached keys forward from the index for a page and backward for one less. For
        /// example, page size 20 at index 50 covers 50 to 69 and 49 down to 31, clipped to the row
        /// range. Reading the keys may itself load key pages.
        /// </summary>
        private object[] GetKeysToLoad(int index)
        {
            List<object> list = new List<object>();
            int pageSize = GetLoadPageSize(index);
            for (int i = index; i < index + pageSize && i < GetRowCount(); i++)
            {
                object obj = GetKeyByIndex(i);
                if (obj != null && !rowCache.ContainsKey(obj))
                {
                    list.Add(obj);
                }
            }
            for (int j = index - 1; j > index - pageSize && j >= 0; j--)
            {
                object obj2 = GetKeyByIndex(j);
                if (obj2 != null && !rowCache.ContainsKey(obj2))
                {
                    list.Add(obj2);
                }
            }

            return list.ToArray();
        }
        /// <summary>
        /// Index 0 takes the viewer's page size as is. Any other index loads at least 20 rows, so a
        /// page size of 5 becomes 20.
        /// </summary>
        private int GetLoadPageSize(int index)
        {
            if (index == 0)
                return listDataViewer.PageSize;
            return Math.Max(listDataViewer.PageSize, 20);
        }

        private void ResetRowCount()
        {
            rowCount = -1;
        }
        /// <summary>
        /// The value lookups and the summary cache are dropped together with the positions, since
        /// their results were computed under the old filter and order.
        /// </summary>
        private void ClearKeys()
        {
            keys.Clear();
            keyByValueCache.Clear();
            summaryCache = new Dictionary<bool, Dictionary<int, Dictionary<string, int>>>();
        }
        private void ClearRows()
        {
            ClearRowCache(false);
        }
        /// <summary>
        /// Passing false also clears the value lookups and the summary cache.
        /// </summary>
        private void ClearRowCache(bool keepLookups)
        {
            rowCache.Clear();
            if (!keepLookups)
            {
                keyByValueCache.Clear();
                summaryCache = new Dictionary<bool, Dictionary<int, Dictionary<string, int>>>();
            }
        }
        /// <summary>
        /// Also clears the client failure flag, so the next selection summary tries client-side
        /// calculation again.
        /// </summary>
        private void InvalidateTotalSummaries()
        {
            totalSummariesInvalid = true;
            clientSummaryFailed = false;
            totalSummaryValues.Clear();
            changedTotalSummaryIndexes.Clear();
        }
        /// <summary>
        /// Returns values in the layout FillSummaryValues consumes: one per summary except Exists
        /// and plain Count, plus, after each average's sum, a count when one is needed. An average
        /// is computed as a Sum. The viewer's custom calculation is tried first, then the built-in
        /// calculator. The result is empty when no summary needs row data.
        /// </summary>
        private object[] CalculateClientSummaries(ICollection<ServerModeSummaryDescriptor> summaries, object[] values, bool descendingIndexesOrder)
        {
            List<object> list = new List<object>(summaries.Count);
            if (HasClientSummaries(summaries))
            {
                DataRow[] array = LoadSummaryRows(values, descendingIndexesOrder);
                if (HasSummaryFilter)
                {
                    array = array.Where(row => summaryProvider.AllowRowSummary(row)).ToArray();
                }
                foreach (ServerModeSummaryDescriptor summaryDescriptor in summaries)
                {
                    Aggregate aggregate = summaryDescriptor.SummaryType;
                    if (aggregate != Aggregate.Exists)
                    {
                        string item = GridSummaryExpressionConverter.SummaryDescriptorToString(summaryDescriptor);
                        if (aggregate == Aggregate.Avg)
                        {
                            aggregate = Aggregate.Sum;
                        }
                        object obj;
                        bool value = listDataViewer.CalcCustomServerModeSummary(array, aggregate, item, out obj);
                        if (value)
                            list.Add(obj);
                        else if (aggregate != Aggregate.Count || HasCustomCount(summaryDescriptor))
                        {
                            object item2 = summaryCalculator.Calculate(array, aggregate, item, SummariesIgnoreNullValues);
                            list.Add(item2);
                        }
                        if (summaryDescriptor.SummaryType == Aggregate.Avg)
                        {
                            bool customCount = false;
                            if (value)
                            {
                                object item3;
                                customCount = listDataViewer.CalcCustomServerModeSummary(array, Aggregate.Count, item, out item3);
                                if (customCount)
                                {
                                    list.Add(item3);
                                }
                            }
                            // Without a custom count, a null-ignoring count is computed. Otherwise
                            // the number of rows is used, when a summary filter or a custom count
                            // makes a separate count expected.
                            if (!customCount)
                            {
                                if (SummariesIgnoreNullValues)
                                {
                                    object item2 = summaryCalculator.Calculate(array, Aggregate.Count, item, true);
                                    list.Add(item2);
                                }
                                else if (HasSummaryFilter || HasCustomCount(summaryDescriptor))
                                {
                                    list.Add(array.Length);
                                }
                            }
                        }
                    }
                }
            }
            return list.ToArray();
        }
        /// <summary>
        /// True when at least one summary needs row values: anything but Exists, and Count only
        /// when it has a custom expression.
        /// </summary>
        private bool HasClientSummaries(IEnumerable<ServerModeSummaryDescriptor> summaries)
        {
            return summaries.Any(summary => summary.SummaryType != Aggregate.Exists && (summary.SummaryType != Aggregate.Count || HasCustomCount(summary)));
        }
        /// <summary>
        /// Lazy: the summaries are taken in the order of the index list each time the result is
        /// enumerated.
        /// </summary>
        private IEnumerable<ServerModeSummaryDescriptor> SelectSummaries(IList<ServerModeSummaryDescriptor> summaries, IEnumerable<int> addedSummariesIndexes)
        {
            foreach (int index in addedSummariesIndexes)
            {
                yield return summaries[index];
            }
        }
        /// <summary>
        /// With descendingIndexesOrder true, the rows summarized are all keys minus the given ones,
        /// so all keys are loaded first if the store is incomplete. Uncached rows are fetched in
        /// batches of 1024 keys, e.g. 2500 keys take three calls of 1024, 1024 and 452. The rows
        /// come back in key order, with duplicate keys removed by Except in the exclusive case.
        /// </summary>
        private DataRow[] LoadSummaryRows(object[] rowKeys, bool descendingIndexesOrder)
        {
            object[] array;
            if (!descendingIndexesOrder)
            {
                array = rowKeys.Except(rowCache.Keys).ToArray<object>();
            }
            else
            {
                if (!IsKeyCountCurrent(keys))
                {
                    GetKeys(false);
                }
                array = keys.Values.Except(rowKeys).Except(rowCache.Keys).ToArray<object>();
            }

            List<object> list = new List<object>(1024);
            for (int i = 0; i < array.Length; i++)
            {
                list.Add(array[i]);
                if (list.Count == 1024 || i == array.Length - 1)
                {
                    DataTable tbl = new DataTable();
                    listDataProvider.LoadRows(tbl, fieldNames, list.ToArray());
                    foreach (DataRow dr in tbl.Rows)
                    {
                        rowCache[listDataProvider.GetRowKey(dr)] = dr;
                    }
                    list.Clear();
                }
            }
            object[] array2 = descendingIndexesOrder
              ? keys.Values.Except(rowKeys).ToArray<object>()
              : rowKeys;

            DataRow[] array3 = new DataRow[array2.Length];
            for (int j = 0; j < array2.Length; j++)
                array3[j] = rowCache[array2[j]];
            return array3;
        }
        private void FillTotalSummaryValues(Dictionary<int, object> dictionary, IList<object> list, int rowCount)
        {
            FillSummaryValues(dictionary, list, rowCount, Enumerable.Range(0, totalSummaries.Count));
        }
        /// <summary>
        /// Consumes list values in order, skipping Exists and plain Count, which take rowCount. For
        /// example, with summaries [Count, Avg(P), Sum(Q)], a required average count, list [300,
        /// 12, 40] and 15 rows, the values are 15, the average of 300 over 12, and 40. A DBNull sum
        /// over zero rows becomes decimal 0.
        /// </summary>
        private void FillSummaryValues(Dictionary<int, object> dictionary, IList<object> list, int rowCount, IEnumerable<int> addedSummariesIndexes)
        {
            int valueIndex = 0;
            foreach (int index in addedSummariesIndexes)
            {
                ServerModeSummaryDescriptor serverModeSummaryDescriptor = totalSummaries[index];
                if (serverModeSummaryDescriptor.SummaryType == Aggregate.Count && !HasCustomCount(serverModeSummaryDescriptor))
                {
                    dictionary[index] = rowCount;
                }
                else if (serverModeSummaryDescriptor.SummaryType == Aggregate.Avg)
                {
                    object v1 = list[valueIndex++];
                    var rowCountInGroup = RowCountForAverageRequired || HasCustomCount(serverModeSummaryDescriptor) ? Convert.ToInt32(list[valueIndex++]) : rowCount;
                    dictionary[index] = summaryCalculator.CalculateAverage(v1, rowCountInGroup);
                }
                else if (serverModeSummaryDescriptor.SummaryType == Aggregate.Sum)
                {
                    object obj = list[valueIndex++];
                    if (obj == System.DBNull.Value && rowCount == 0)
                    {
                        obj = 0M;
                    }
                    dictionary[index] = obj;
                }
                else if (serverModeSummaryDescriptor.SummaryType != Aggregate.Exists)
                {
                    dictionary[index] = list[valueIndex++];
                }
            }
        }

        /// <summary>
        /// Builds the Count descriptor for the same expression only to get its string key. Then the
        /// provider is asked for the custom count expression, or for the average-specific one when
        /// the summary is an average. A non-empty expression means a custom count applies. Each
        /// call queries the provider anew.
        /// </summary>
        private bool HasCustomCount(ServerModeSummaryDescriptor summaryDescriptor)
        {
            if (summaryProvider == null)
            {
                return false;
            }

            var descriptorWithoutAggregate = new ServerModeSummaryDescriptor(summaryDescriptor.SummaryExpression, Aggregate.Count);
            string item = GridSummaryExpressionConverter.SummaryDescriptorToString(descriptorWithoutAggregate);

            var expression = summaryDescriptor.SummaryType == Aggregate.Avg
              ? summaryProvider.GetCustomCountForAvgExpression(item)
              : summaryProvider.GetCustomCountExpression(item);

            return !String.IsNullOrEmpty(expression.Expression);
        }
        /// <summary>
        /// Leaves the event's expression untouched when there is no summary provider. The other
        /// handlers below follow the same pattern for min, max, count and average count.
        /// </summary>
        private void OnCustomSum(object sender, DataProviderCustomSummaryEventArgs e)
        {
            if (summaryProvider != null)
            {
                e.SummaryExpression = summaryProvider.GetCustomSumExpression(e.FieldName);
            }

        }
        private void OnCustomMin(object sender, DataProviderCustomSummaryEventArgs e)
        {
            if (summaryProvider != null)
            {
                e.SummaryExpression = summaryProvider.GetCustomMinExpression(e.FieldName);
            }
        }
        private void OnCustomMax(object sender, DataProviderCustomSummaryEventArgs e)
        {
            if (summaryProvider != null)
            {
                e.SummaryExpression = summaryProvider.GetCustomMaxExpression(e.FieldName);
            }
        }
        private void OnCustomCount(object sender, DataProviderCustomSummaryEventArgs e)
        {
            if (summaryProvider != null)
            {
                e.SummaryExpression = summaryProvider.GetCustomCountExpression(e.FieldName);
            }
        }
        private void OnCustomCountForAvg(object sender, DataProviderCustomSummaryEventArgs e)
        {
            if (summaryProvider != null)
            {
                e.SummaryExpression = summaryProvider.GetCustomCountForAvgExpression(e.FieldName);
            }
        }
    }
}
