using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using Optima.Common.DataAccess;
using System.Data;
using Optima.Common.View.WinForms.GridSupport;
using System.Linq;
using System.ComponentModel;
using Optima.Common.View.WinForms.Controls;
using App.Collections;
using App.Aggregates;
using DataViewerCore;

namespace GridServerMode
{
    /// <summary>
    /// Every data access goes through dataProvider, and every query is shaped by the filter, sort,
    /// group and summary clauses held on parentGridView; the fields below are caches derived from
    /// those clauses.
    /// </summary>
    internal class ServerModeRowSource
    {
        #region Fields

        /// <summary>
        /// Column names requested for every row load; taken from the viewer at construction and
        /// replaceable through FieldNames.
        /// </summary>
        private string[] gridColumns;

        /// <summary>
        /// Source of keys, rows, counts, group tables and summaries; all filter and sort arguments
        /// passed to it come from parentGridView.
        /// </summary>
        protected IListDataProvider dataProvider;
        /// <summary>
        /// Same object as dataProvider when it also implements ISummaryProvider, otherwise null;
        /// every summary path checks it before use.
        /// </summary>
        protected ISummaryProvider summaryProvider;
        /// <summary>
        /// Loaded rows by key; independent of sort and filter, so ClearSortedObjectCache leaves it
        /// intact and only ClearObjectCache empties it.
        /// </summary>
        private IDictionary<object, DataRow> objectsCache = new Dictionary<object, DataRow>();
        protected IServerModeListDataViewer listViewer;
        /// <summary>
        /// Sparse map from visible row index to key in the current filter and sort order; only
        /// windows loaded by LoadKeyPage or LoadAllKeys are present.
        /// </summary>
        private IndexedLookup<object> objectHandles = new IndexedLookup<object>();
        /// <summary>
        /// Memo of FindKeyByValue results by looked-up value, including null results; cleared with
        /// positions because the first match depends on sort and filter.
        /// </summary>
        private Dictionary<object, object> objectForValue = new Dictionary<object, object>();
        /// <summary>
        /// Nested lookup keyed by isColumnView, then group level, then group member value, holding
        /// the int passed to SetCachedIndex.
        /// </summary>
        private Dictionary<bool, Dictionary<int, Dictionary<string, int>>> innerGroupValueIndexes = new Dictionary<bool, Dictionary<int, Dictionary<string, int>>>();
        protected GridControl2.ServerSQL parentGridView;
        /// <summary>
        /// Sort descriptors last applied; null until ApplyDataSettings first sees a sort change,
        /// and GetChanges compares new settings against it.
        /// </summary>
        private ICollection<ServerModeOrderDescriptor[]> groupingOrderByInfo = null;
        /// <summary>
        /// Turns summary descriptors into provider expressions; its custom-expression events are
        /// answered by the handlers at the end of the class.
        /// </summary>
        private GridSummaryExpressionConverter summaryConverter = null;
        /// <summary>
        /// Root of the group tree; stays null until BuildGroupTree runs, so GetOuterGroups needs a
        /// prior build.
        /// </summary>
        private ServerModeGridGroupInfo serverModeGroupRoot = null;
        /// <summary>
        /// Number of grouping levels; CreateServerModeGroupInfo uses it both as the tree depth and
        /// as the column index of the leaf row count.
        /// </summary>
        private int groupCount = 0;
        /// <summary>
        /// Current group summary descriptors; their positions are the keys of each group's
        /// SummaryValuesByIndex.
        /// </summary>
        private IList<ServerModeSummaryDescriptor> groupSummaryInfo = new List<ServerModeSummaryDescriptor>();
        /// <summary>
        /// Positions in groupSummaryInfo that differ from the previous settings and still need
        /// values; replaced by each AddSummaries call.
        /// </summary>
        private ICollection<int> groupSummaryAddedIndexes = new List<int>();
        /// <summary>
        /// Current total summary descriptors; positions are the keys of totalSummaryValues.
        /// </summary>
        private IList<ServerModeSummaryDescriptor> totalSummaryInfo = new List<ServerModeSummaryDescriptor>();
        /// <summary>
        /// Positions in totalSummaryInfo awaiting an incremental calculation; cleared once
        /// LoadSummaryValues merges them.
        /// </summary>
        private ICollection<int> totalSummaryAddedIndexes = new List<int>();
        /// <summary>
        /// Computed total summary values by descriptor position.
        /// </summary>
        private Dictionary<int, object> totalSummaryValues = new Dictionary<int, object>();
        /// <summary>
        /// True means every total value must be recomputed; false with a non-empty
        /// totalSummaryAddedIndexes means only those positions are queried.
        /// </summary>
        private bool totalSummaryValuesIsChanged = true;
        /// <summary>
        /// Set after in-memory summary calculation throws InvalidOperationException, so later calls
        /// go straight to the provider until ClearCustomSummaryInfo resets it.
        /// </summary>
        private bool justCallCustomSummaries = false;
        private ServerModeSummaryDescriptorEqualityComparer serverModeSummaryDescriptorEqualityComparer = new ServerModeSummaryDescriptorEqualityComparer();
        /// <summary>
        /// Half-width of the key window LoadKeyPage loads around a requested index; static, so one
        /// value is shared by every instance.
        /// </summary>
        private static int pageCacheSize = 100;
        private AggregateCalculator summaryEngine;
        private ISummaryHost summaryHost;
        /// <summary>
        /// -1 means unknown; RowCount loads it on first read and ResetRowCount returns it to -1.
        /// </summary>
        private int rowCount = -1;
        /// <summary>
        /// Guards against re-entry, because LoadSummaryValues reads RowCount while it computes the
        /// count.
        /// </summary>
        private bool isCalculatingSummaries;
        /// <summary>
        /// Allows exactly one Reset-and-retry inside GetRowAt; the nested call sees it set and
        /// returns null instead of recursing again.
        /// </summary>
        private bool isCachingObjects;

        #endregion


        /// <summary>
        /// Setter clamps to at least 1, so 0 or a negative value becomes 1; changes affect every
        /// instance.
        /// </summary>
        internal static int DefaultPageSize
        {
            get { return pageCacheSize; }
            set { pageCacheSize = Math.Max(value, 1); }
        }

        /// <summary>
        /// Summary support is optional: summaryProvider and summaryHost come from type checks and
        /// stay null when the provider or viewer lacks those interfaces.
        /// </summary>
        public ServerModeRowSource(IListDataProvider dataProvider,
                                   IServerModeListDataViewer listViewer,
                                   GridControl2.ServerSQL parentGridView)
        {
            this.dataProvider = dataProvider;
            summaryProvider = dataProvider as ISummaryProvider;
            this.listViewer = listViewer;
            summaryHost = listViewer as ISummaryHost;
            this.parentGridView = parentGridView;

            summaryEngine = new AggregateCalculator();
            summaryConverter = new GridSummaryExpressionConverter(dataProvider as IDataProviderInfo);

            gridColumns = listViewer.FieldNames;

            // With these handlers wired, the converter can ask the provider for replacement
            // expressions while it builds sum, min, max, count and average-count expressions.
            summaryConverter.DataProviderCustomSum += SummaryConverter_DataProviderCustomSum;
            summaryConverter.DataProviderCustomMin += SummaryConverter_DataProviderCustomMin;
            summaryConverter.DataProviderCustomMax += SummaryConverter_DataProviderCustomMax;
            summaryConverter.DataProviderCustomCount += SummaryConverter_DataProviderCustomCount;
            summaryConverter.DataProviderCustomCountForAvg += SummaryConverter_DataProviderCustomCountForAvg;
        }


        #region Columns
        /// <summary>
        /// Only replaces the column list; rows already in objectsCache keep their old columns until
        /// a cache clear.
        /// </summary>
        internal string[] FieldNames
        {
            set { gridColumns = value; }
        }
        #endregion


        #region Get Row / Row value by handle
        /// <summary>
        /// Lazily loads the count; when summaries are enabled and stale it gets the count from the
        /// same request as the total summaries, otherwise it issues a plain count query.
        /// </summary>
        internal int RowCount
        {
            get
            {
                if (rowCount < 0)
                {
                    // During a summary calculation the nested read takes the else branch, so the
                    // guard prevents recursion.
                    if (!isCalculatingSummaries && totalSummaryValuesIsChanged && IsSummariesEnable())
                    {
                        isCalculatingSummaries = true;
                        try
                        {
                            // With true, LoadSummaryValues puts a count expression in front of the
                            // summary list and sets rowCount from the first result, or falls back
                            // to RefreshTotalCount when no summary expression is queried.
                            LoadSummaryValues(true);
                        }
                        finally
                        {
                            isCalculatingSummaries = false;
                        }
                    }
                    else
                    {
                        RefreshTotalCount();
                    }
                }

                return rowCount;
            }
        }

        /// <summary>
        /// Finds the key of the first row whose value in the leading sort column, or the current
        /// column when nothing is sorted, equals key; returns null when neither column exists.
        /// </summary>
        internal object FindKeyByValue(object key)
        {
            if (parentGridView.SortFields.Length == 0 && string.IsNullOrEmpty(parentGridView.CurrentColumn))
                return null;

            // A memoised answer, including a remembered null, is returned without touching rows or
            // the provider.
            object handle;
            if (objectForValue.TryGetValue(key, out handle))
                return handle;

            // SortFields entries carry a direction suffix, which CutSortDirection removes to leave
            // the bare column name.
            var columnName = parentGridView.SortFields.Length != 0
                                 ? SortExpressionHelper.CutSortDirection(parentGridView.SortFields[0])
                                 : parentGridView.CurrentColumn;

            // Scans indices in order but only checks rows already loaded in both caches, so no
            // provider call happens in this loop; reading RowCount may load the count itself.
            for (int i = 0; i < RowCount; i++)
            {
                object objectFromCache;
                if (objectHandles.TryGetValue(i, out objectFromCache))
                {
                    DataRow dataRow;
                    if (objectsCache.TryGetValue(objectFromCache, out dataRow))
                        if (Equals(dataRow[columnName], key))
                            return objectFromCache;
                }
            }

            // Falls back to the provider with the current filter extended by an equality check on
            // that column, taking the first match in the current sort.
            var filter = GridFilterExpressionHelper.AddValueEqualityCheck(parentGridView.FilterExpression, columnName, key);
            handle = dataProvider.GetFirstMatchingKey(filter, parentGridView.SortFields);
            // The result is memoised even when null, so a failed lookup is not repeated until the
            // lookups are cleared.
            objectForValue[key] = handle;
            return handle;
        }

        /// <summary>
        /// Bounded by RowCount; a missing position triggers a key window load.
        /// </summary>
        internal object GetKeyAt(int rowIndex)
        {
            return GetKeyAt(rowIndex, objectHandles, RowCount);
        }

        /// <summary>
        /// When the loaded key count differs from RowCount, this loads every key first, so it can
        /// issue a full key query.
        /// </summary>
        internal virtual object[] GetLoadedKeys(bool withSortedByIndex)
        {
            return GetKeysArray(objectHandles, withSortedByIndex);
        }

        /// <summary>
        /// Returns null for an index outside 0..RowCount-1 or when no key or row can be obtained.
        /// </summary>
        internal DataRow GetRowAt(int rowIndex)
        {
            DataRow result = null;
            if (rowIndex >= 0 && rowIndex < RowCount)
            {
                var handle = GetKeyAt(rowIndex);

                if (handle != null)
                {
                    // A cache hit returns immediately; a miss loads a page of rows around the
                    // index.
                    var loadDataResult = objectsCache.TryGetValue(handle, out result);

                    if (!loadDataResult)
                    {
                        RefreshObjectsInCache(rowIndex);
                        loadDataResult = objectsCache.TryGetValue(handle, out result);

                        if (!loadDataResult)
                        {
                            // If the page load still did not yield the row, the cached keys are
                            // treated as stale: Reset clears positions and count, and the
                            // recursive call reloads them once.
                            if (!isCachingObjects)
                            {
                                // Ponów próbę załadowania wiersza po zresetowaniu listy obiektów
                                Reset();
                                isCachingObjects = true;
                                result = GetRowAt(rowIndex);
                                isCachingObjects = false;
                            }
                            else
                            {
                                result = null;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Fetches a row by key only on a cache miss; a null handle or a null provider result
        /// returns null and caches nothing.
        /// </summary>
        internal DataRow LoadRowByKey(object handle)
        {
            DataRow result = null;
            if (handle != null && !objectsCache.TryGetValue(handle, out result))
            {
                result = dataProvider.GetRowByKey(handle, gridColumns);
                if (result != null)
                {
                    objectsCache[handle] = result;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the visible index of a key, or int.MinValue when the row cannot be loaded.
        /// </summary>
        internal int GetIndexOfKey(object handle)
        {
            return GetKeyIndex(handle, objectHandles);
        }

        internal void RefreshTotalCount()
        {
            // Plain count query under the current filter; overwrites rowCount unconditionally.
            rowCount = dataProvider.GetTotalCount(parentGridView.FilterExpression);
        }
        #endregion

        #region Reset, UpdateAllocInternal

        /// <summary>
        /// Drops loaded rows, value lookups and total summary state but keeps positions in
        /// objectHandles and the row count.
        /// </summary>
        internal void InvalidateAll()
        {
            ClearObjectCache();
            ClearCustomSummaryInfo();
        }

        /// <summary>
        /// Reloads one row; exactly one returned row replaces the cached copy, while zero or
        /// several rows lead to a full Reset.
        /// </summary>
        internal void RefreshRow(object key)
        {
            DataTable dataTable = new DataTable();

            dataProvider.LoadRows(dataTable, gridColumns, new object[] { key });

            if (dataTable.Rows.Count == 1)
            {
                objectsCache[key] = dataTable.Rows[0];
                // The row may have moved in the sort order or changed group and summary values, so
                // positions, totals and the group tree are rebuilt; the row count is kept.
                ClearSortedObjectCache();
                ClearCustomSummaryInfo();
                BuildGroupTree();
            }
            else
            {
                Reset();
            }
        }

        internal void PushSummaryExpressions()
        {
            ClearCustomSummaryInfo();
            // Forces full total recalculation, then hands the converted total expressions to the
            // grid view.
            parentGridView.UpdateSummaryExpressions(summaryConverter.GetSummaryExpressions(totalSummaryInfo, SummariesIgnoreNullValues()));
        }

        /// <summary>
        /// Full refresh; the count is reset first so BuildGroupTree at the end reads a fresh
        /// RowCount.
        /// </summary>
        internal virtual void Reset()
        {
            ResetRowCount();
            ClearSortedObjectCache();
            // keepLookups is true here only because ClearSortedObjectCache has just cleared the
            // same lookups.
            ClearObjectCache(true);
            ClearCustomSummaryInfo();
            BuildGroupTree();
        }

        /// <summary>
        /// Loaded rows stay cached because row content does not depend on the filter; positions,
        /// lookups, totals and groups depend on it and are rebuilt.
        /// </summary>
        internal void ApplyFilterChange(bool resetRowCount)
        {
            if (resetRowCount)
                ResetRowCount();

            ClearSortedObjectCache();
            // Gives the key map the new filter so it matches the positions that will be loaded
            // next.
            objectHandles.FilterExpression = parentGridView.FilterExpression;
            ClearCustomSummaryInfo();
            BuildGroupTree();
        }
        #endregion

        #region Get Summary Info

        /// <summary>
        /// Compares incoming sort, group and summary settings with the stored ones, applies only
        /// what differs, and then refreshes group summaries by a rebuild or an incremental query.
        /// </summary>
        internal void ApplyDataSettings(ICollection<ServerModeOrderDescriptor[]> newColumnSortInfo, string[] sorting, string[] groupMemberNames, int newGroupCount, ICollection<ServerModeSummaryDescriptor> newGroupSummaryInfo, ICollection<ServerModeSummaryDescriptor> newTotalSummaryInfo)
        {
            // Changes are computed before any field is updated, because GetChanges and
            // AddSummaries compare against the stored previous state.
            GetChanges(newColumnSortInfo, newGroupCount, out var sortChanged, out var groupListChanged, out var groupCountChanged);
            var groupSummaryChanged = AddSummaries(groupSummaryInfo, newGroupSummaryInfo, out groupSummaryAddedIndexes);
            var totalSummaryChanged = AddSummaries(totalSummaryInfo, newTotalSummaryInfo, out totalSummaryAddedIndexes);

            // A sort change stores the descriptors, pushes the ORDER BY clause and sorted column
            // names to the grid view, then clears positions and gives the key map the new sort
            // fields.
            if (sortChanged)
            {
                groupingOrderByInfo = newColumnSortInfo;
                parentGridView.SortFields = GridSortExpressionConverter.GetOrderByClause(newColumnSortInfo);
                parentGridView.CurrentColumns = sorting;
                ApplyFilterExpression();
            }

            if (groupCountChanged || groupListChanged)
            {
                // The group clause is built from the sort descriptors together with the new group
                // count.
                var orderByClause = GridSortExpressionConverter.GetGroupByClause(newColumnSortInfo, newGroupCount);

                parentGridView.GroupByClause = orderByClause;

                if (groupCountChanged)
                    groupCount = newGroupCount;

                if (groupListChanged)
                {
                    // Only a change in which columns are grouped needs a new inner sort clause and
                    // member list.
                    parentGridView.InnerSortClause = GridSortExpressionConverter.GetOrderByClause(newColumnSortInfo, newGroupCount);
                    parentGridView.InnerSorting = groupMemberNames;
                }
            }

            if (groupSummaryChanged)
            {
                // Stored only after the comparison above, so the next call compares against these
                // settings.
                groupSummaryInfo = newGroupSummaryInfo.ToList();
                parentGridView.SummaryExpressions = summaryConverter.GetSummaryExpressions(newGroupSummaryInfo, SummariesIgnoreNullValues());
            }

            if (totalSummaryChanged)
            {
                totalSummaryInfo = newTotalSummaryInfo.ToList();
                parentGridView.UpdateSummaryExpressions(summaryConverter.GetSummaryExpressions(newTotalSummaryInfo, SummariesIgnoreNullValues()));
            }

            // True when AddSummaries found at least one changed group summary that has an
            // expression or is a Count.
            var requestGroupSummaryCalculation = groupSummaryAddedIndexes.Count > 0;

            // Grouping changes, and added summaries when the provider has custom summaries, need a
            // full tree rebuild; otherwise only the added summaries are queried and merged into
            // the existing tree.
            if (groupCountChanged || groupListChanged ||
                (requestGroupSummaryCalculation && summaryProvider != null && summaryProvider.HasCustomSummaries))
            {
                BuildGroupTree();
            }
            else if (requestGroupSummaryCalculation)
            {
                RecalculateGroupSummaryByAddedSummaries();
            }
        }

        /// <summary>
        /// A null group means the root level; the cast of null yields null, so the root's children
        /// are returned.
        /// </summary>
        internal List<ListSourceGroupInfo> GetOuterGroups(ListSourceGroupInfo group)
        {
            var castedGroup = (ServerModeGridGroupInfo)group;

            if (castedGroup == null)
                return serverModeGroupRoot.ChildrenGroups;

            return castedGroup.ChildrenGroups;
        }

        /// <summary>
        /// Asks for the count in the same request only when it is still unknown and summaries are
        /// enabled.
        /// </summary>
        internal List<object> GetSummaryValues()
        {
            bool totalCountRequested = (rowCount < 0) && IsSummariesEnable();
            return LoadSummaryValues(totalCountRequested);
        }

        /// <summary>
        /// Recomputes stale or added total summaries, optionally with the row count, and returns
        /// one value per total descriptor.
        /// </summary>
        internal List<object> LoadSummaryValues(bool totalCountRequested)
        {
            // Runs when summaries are enabled and something is pending, or whenever the count is
            // requested even with summaries disabled.
            if ((IsSummariesEnable() && (totalSummaryValuesIsChanged || totalSummaryAddedIndexes.Count > 0)) || totalCountRequested)
            {
                IList<object> summaryResultWithoutDataFilter = null;

                var needToCalculateRowCount = totalCountRequested;
                var needRefreshRowCound = false;

                // A full recompute starts from an empty value map; an incremental one keeps
                // existing values and overwrites only added positions.
                if (totalSummaryValuesIsChanged)
                {
                    totalSummaryValues.Clear();
                }

                if (summaryProvider != null && totalSummaryInfo != null && totalSummaryInfo.Count > 0)
                {
                    IList<SummaryExpression> convertedSummaries;

                    if (totalSummaryValuesIsChanged)
                    {
                        // Full recompute queries the grid view's GroupSummaryExpressions; the
                        // incremental path converts only the descriptors at
                        // totalSummaryAddedIndexes.
                        convertedSummaries = new List<SummaryExpression>(parentGridView.GroupSummaryExpressions);
                    }
                    else
                    {
                        var addedSummaries = GetAddedSummaries(totalSummaryInfo, totalSummaryAddedIndexes);
                        convertedSummaries = summaryConverter.GetSummaryExpressions(addedSummaries, SummariesIgnoreNullValues());
                    }

                    if (convertedSummaries.Count > 0)
                    {
                        // Putting the count first gets count and summaries in one round trip; it
                        // is removed after the call so the remaining results line up with what
                        // AddTotalSummaryValues consumes.
                        if (totalCountRequested)
                            convertedSummaries.Insert(0, summaryProvider.GetCountExpression());

                        summaryResultWithoutDataFilter = summaryProvider.GetSummary(convertedSummaries, parentGridView.FilterExpression);

                        if (totalCountRequested)
                        {
                            rowCount = Convert.ToInt32(summaryResultWithoutDataFilter[0]);
                            summaryResultWithoutDataFilter.RemoveAt(0);
                        }

                        // The count has just come from the summary query, so no separate count
                        // query is needed.
                        needToCalculateRowCount = false;
                    }

                    needRefreshRowCound = true;
                }

                // Reached when the count was requested but no summary expression was queried.
                if (needToCalculateRowCount)
                    RefreshTotalCount();

                if (needRefreshRowCound)
                {
                    if (totalSummaryValuesIsChanged)
                    {
                        AddTotalSummaryValues(totalSummaryValues, summaryResultWithoutDataFilter, RowCount);
                        totalSummaryValuesIsChanged = false;
                    }
                    else
                    {
                        AddTotalSummaryValues(totalSummaryValues, summaryResultWithoutDataFilter, RowCount, totalSummaryAddedIndexes);
                        totalSummaryAddedIndexes.Clear();
                    }
                }
            }
            else if (!IsSummariesEnable() && totalSummaryAddedIndexes.Count > 0)
            {
                totalSummaryValuesIsChanged = true;
                totalSummaryAddedIndexes.Clear();
            }

            // Positions without a value or without an expression (other than Count) come back as
            // null.
            return GetChangedSummaryValues(totalSummaryInfo, totalSummaryValues);
        }

        /// <summary>
        /// Computes totals for a subset of rows: with notIn false, the rows of handles; with notIn
        /// true, every filtered row except them.
        /// </summary>
        internal List<object> GetSummaryValuesForKeys(object[] handles, bool notIn)
        {
            var newTotalSummaryValues = new Dictionary<int, object>();
            if (summaryProvider != null && totalSummaryInfo != null && totalSummaryInfo.Count > 0)
            {
                IList<object> resultList = null;

                // An empty selection needs no query: an IN of nothing gives zeros and empty
                // strings, while a NOT IN of nothing equals the full totals.
                if (handles.Length != 0)
                {
                    var specialExpressionRequest = false;

                    // In-memory calculation is tried for any IN selection and for NOT IN
                    // selections above 1024 keys; smaller NOT IN selections go straight to the
                    // provider.
                    if ((handles.Length > 1024 || !notIn) && !justCallCustomSummaries)
                    {
                        try
                        {
                            resultList = CalculateCustomServerSummaries(totalSummaryInfo, handles, notIn);
                            specialExpressionRequest = true;
                        }
                        catch (InvalidOperationException)
                        {
                            // The failure is remembered, so later calls skip in-memory
                            // calculation, and this call falls through to the provider query.
                            justCallCustomSummaries = true;
                        }
                    }
                    if (!specialExpressionRequest)
                    {
                        if (parentGridView.GroupSummaryExpressions.Count > 0)
                        {
                            // The provider takes the flag as "include these keys", hence the
                            // negation of notIn.
                            resultList = summaryProvider.GetSummary(parentGridView.GroupSummaryExpressions,
                                                                    parentGridView.FilterExpression,
                                                                    handles,
                                                                    !notIn);
                        }
                        else
                        {
                            resultList = new object[0];
                        }
                    }
                }
                else
                {
                    if (!notIn)
                    {
                        for (int i = 0; i < totalSummaryInfo.Count; ++i)
                        {
                            var currentSummaryAggregateType = totalSummaryInfo[i].SummaryType;

                            if (currentSummaryAggregateType == Aggregate.Count ||
                                currentSummaryAggregateType == Aggregate.Sum)
                            {
                                // For an empty selection Count and Sum report 0 and every other
                                // type an empty string.
                                newTotalSummaryValues.Add(i, 0);
                            }
                            else
                            {
                                newTotalSummaryValues.Add(i, string.Empty);
                            }
                        }

                        return GetChangedSummaryValues(totalSummaryInfo, newTotalSummaryValues);
                    }

                    return GetSummaryValues();
                }

                if (resultList == null)
                    resultList = summaryProvider.GetSummary(parentGridView.GroupSummaryExpressions, parentGridView.FilterExpression);

                // The count used for plain Count and Avg divisors; for example RowCount 500 with
                // 20 excluded keys gives 480, and with 20 included keys gives 20.
                var sourceCount = (notIn ? RowCount - handles.Length : handles.Length);

                AddTotalSummaryValues(newTotalSummaryValues, resultList, sourceCount);
            }

            return GetChangedSummaryValues(totalSummaryInfo, newTotalSummaryValues);
        }

        #endregion

        /// <summary>
        /// Turns a position-keyed value map into a list aligned with the descriptors, keeping a
        /// value only where the descriptor has an expression or is a Count; for example [Sum(a),
        /// Max without expression] with values {0: 12, 1: 7} yields [12, null].
        /// </summary>
        private List<object> GetChangedSummaryValues(IList<ServerModeSummaryDescriptor> summaries, Dictionary<int, object> allSummaryValues)
        {
            var changedSummaryValues = new List<object>(summaries.Count);

            for (int i = 0; i < summaries.Count; ++i)
            {
                var currentSummaryAggregateType = summaries[i];
                object currentSummaryValue;

                if (allSummaryValues.TryGetValue(i, out currentSummaryValue) &&
                    (currentSummaryAggregateType.SummaryExpression != null ||
                     currentSummaryAggregateType.SummaryType == Aggregate.Count))
                {
                    changedSummaryValues.Add(currentSummaryValue);
                }
                else
                {
                    changedSummaryValues.Add(null);
                }
            }

            return changedSummaryValues;
        }

        /// <summary>
        /// Prefers the schema of an already loaded row to avoid a provider call; with an empty
        /// cache the provider supplies it for gridColumns.
        /// </summary>
        internal DataColumnCollection GetColumnCollection()
        {
            if (objectsCache.Count > 0)
            {
                // try to find already loaded row
                var row = objectsCache.Values.First();
                return row.Table.Columns;
            }
            else return dataProvider.GetDataColumnCollection(gridColumns);
        }

        /// <summary>
        /// Loads every filtered row in the current sort into a new table and returns its list view;
        /// nothing is cached.
        /// </summary>
        internal IList LoadAllRowsList()
        {
            var dataTable = new DataTable();
            dataProvider.LoadAllData(dataTable, gridColumns, parentGridView.FilterExpression, parentGridView.SortFields, false);
            return ((IListSource)dataTable).GetList();
        }

        /// <summary>
        /// The key's runtime type, loading the first key when none is cached; returns null when
        /// there are no rows.
        /// </summary>
        internal Type GetRowType()
        {
            object key;
            if (objectHandles.Count == 0)
            {
                key = GetKeyAt(0);
            }
            else key = objectHandles.First().Value;

            return key != null ? key.GetType() : null;
        }

        #region Inner group values indexes

        /// <summary>
        /// Returns null when any of the three lookup levels is missing.
        /// </summary>
        internal Nullable<int> GetCachedIndex(bool isColumnView, int groupLevel, string groupMemberValue)
        {
            Dictionary<int, Dictionary<string, int>> indexDictionary;
            if (innerGroupValueIndexes.TryGetValue(isColumnView, out indexDictionary))
            {
                Dictionary<string, int> valueIndexes;
                if (indexDictionary.TryGetValue(groupLevel, out valueIndexes))
                {
                    int value;
                    if (valueIndexes.TryGetValue(groupMemberValue, out value))
                    {
                        return new Nullable<int>(value);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Creates missing inner dictionaries on demand and overwrites an existing value for the
        /// same member.
        /// </summary>
        internal void SetCachedIndex(bool isColumnView, int groupLevel, string groupMemberValue, int count)
        {
            Dictionary<int, Dictionary<string, int>> indexDictionary;
            if (!innerGroupValueIndexes.TryGetValue(isColumnView, out indexDictionary))
            {
                innerGroupValueIndexes[isColumnView] = new Dictionary<int, Dictionary<string, int>>();
                innerGroupValueIndexes[isColumnView][groupLevel] = new Dictionary<string, int>();
                innerGroupValueIndexes[isColumnView][groupLevel][groupMemberValue] = count;
            }
            else
            {
                Dictionary<string, int> valueIndexes;
                if (!indexDictionary.TryGetValue(groupLevel, out valueIndexes))
                {
                    indexDictionary[groupLevel] = new Dictionary<string, int>();
                }

                indexDictionary[groupLevel][groupMemberValue] = count;
            }
        }
        #endregion
        /// <summary>
        /// Caches the first matching row in the current sort under its key, when the provider
        /// returns a key, but records no position for it.
        /// </summary>
        internal DataRow FindFirstRow (string filter)
        {
            var oRow = dataProvider.GetFirstMatchingRow(gridColumns, filter, parentGridView.SortFields);

            if (oRow != null)
            {
                var oKey = dataProvider.GetRowKey(oRow);
                if (oKey != null)
                    objectsCache[oKey] = oRow;
            }

            return oRow;
        }
        #region Virtual methods

        /// <summary>
        /// The key map counts as complete when it holds as many keys as RowCount; subclasses can
        /// redefine completeness.
        /// </summary>
        protected virtual bool IsKeyCountValid(IndexedLookup<object> holder)
        {
            return holder.Count == RowCount;
        }

        /// <summary>
        /// With withSortedByIndex the keys come back in row-index order, otherwise in the map's own
        /// enumeration order.
        /// </summary>
        protected object[] GetKeysArray(IndexedLookup<object> holder, bool withSortedByIndex)
        {
            if (!IsKeyCountValid(holder))
                LoadAllKeys(holder);


            return withSortedByIndex ?
                holder.OrderBy(pair => pair.Key).Select(pair => pair.Value).ToArray() :
                holder.Values.ToArray();
        }

        /// <summary>
        /// A key already placed in the map returns its index directly; otherwise its row is loaded
        /// and the provider is asked for its position.
        /// </summary>
        protected int GetKeyIndex(object handle, IndexedLookup<object> holder)
        {
            int rowIndex;
            var wasInsertedBefore = holder.TryGetVisibleIndex(handle, out rowIndex);

            if (!wasInsertedBefore)
            {
                // int.MinValue marks a key whose row cannot be loaded.
                rowIndex = int.MinValue;
                var objectFromCache = LoadRowByKey(handle);
                if (objectFromCache != null)
                {
                    rowIndex = GetRowIndex(objectFromCache, holder);

                    // если значение выходит за пределы кэша, то инициируем закачку вокруг
                    if (rowIndex >= 0)
                        LoadKeyPage(rowIndex, RowCount, holder, false);
                }
            }

            return rowIndex;
        }

        /// <summary>
        /// Asks the provider for the row's position under the current filter and sort; subclasses
        /// may derive it differently.
        /// </summary>
        protected virtual int GetRowIndex(DataRow rowData, IndexedLookup<object> holder)
        {
            return dataProvider.GetRowIndex(rowData, parentGridView.FilterExpression, parentGridView.SortFields);
        }

        /// <summary>
        /// Returns null outside 0..rowCount-1, and also when a window load still leaves the index
        /// without a key.
        /// </summary>
        protected object GetKeyAt(int rowIndex, IndexedLookup<object> holder, int rowCount)
        {
            if (rowIndex < 0 || rowIndex >= rowCount)
                return null;

            if (!holder.ContainsKey(rowIndex))
            {
                LoadKeyPage(rowIndex, rowCount, holder, false);

                if (!holder.ContainsKey(rowIndex))
                    return null;
            }

            return holder[rowIndex];
        }

        /// <summary>
        /// Replaces the map's content with every key in the current filter and sort, indexed from
        /// 0.
        /// </summary>
        protected virtual void LoadAllKeys(IndexedLookup<object> holder)
        {
            var allKeys = dataProvider.GetAllKeys(parentGridView.FilterExpression, parentGridView.SortFields);
            // When a different map object Equals objectHandles, the keys are mirrored into
            // objectHandles too so both stay in step.
            var isEqualHolders = !ReferenceEquals(objectHandles, holder) && objectHandles.Equals(holder);

            for (int i = 0; i < allKeys.Rows.Count; i++)
            {
                holder[i] = dataProvider.GetRowKey(allKeys.Rows[i]);
                if (isEqualHolders)
                    objectHandles[i] = holder[i];
            }
        }

        /// <summary>
        /// Loads keys for the window rowIndex-pageCacheSize .. rowIndex+pageCacheSize clipped to
        /// 0..RowCount-1; for example pageCacheSize 100, rowIndex 30 and RowCount 1000 load rows
        /// 0..130, 131 keys.
        /// </summary>
        protected virtual int LoadKeyPage(int rowIndex, int rowCount, IndexedLookup<object> holder, bool isRetry = false)
        {
            var firstRow = Math.Max(rowIndex - pageCacheSize, 0);
            // The upper bound uses the current RowCount property, not the rowCount parameter.
            var lastRow = Math.Min(rowIndex + pageCacheSize, RowCount - 1);
            int rowsRequested = lastRow - firstRow + 1;

            // A negative size means the index lies far beyond the current count, for example
            // RowCount 10 and rowIndex 200 give 100..9, size -90; one Reset and retry follows, and
            // a second failure returns 0.
            if (rowsRequested < 0)
            {
                if (!isRetry)
                {
                    // После сброса ключей запрос диапазона ключей повторится снова.
                    Reset();
                    return LoadKeyPage(rowIndex, rowCount, holder, true);
                }
                else return 0;
            }

            // The provider may return fewer keys than requested; they are stored from firstRow on,
            // leaving later positions empty.
            var keys = dataProvider.GetKeyPage(firstRow, rowsRequested, parentGridView.FilterExpression, parentGridView.SortFields);

            var isEqualHolders = !ReferenceEquals(objectHandles, holder) && objectHandles.Equals(holder);
            for (var i = 0; i < keys.Count; i++)
            {
                holder[firstRow + i] = keys[i];
                if (isEqualHolders)
                    objectHandles[firstRow + i] = keys[i];
            }

            // Number of keys actually stored.
            return keys.Count;
        }

        /// <summary>
        /// Clears positions and gives the key map the current sort fields as its column names.
        /// </summary>
        protected virtual void ApplyFilterExpression()
        {
            ClearSortedObjectCache();
            objectHandles.ColumnNames = parentGridView.SortFields;
        }

        #endregion

        #region Private methods

        private void ClearObjectCache()
        {
            ClearObjectCache(false);
        }

        /// <summary>
        /// With keepLookups true the value and group-index lookups survive; otherwise they go
        /// together with the rows.
        /// </summary>
        private void ClearObjectCache(bool keepLookups)
        {

            objectsCache.Clear();

            if (!keepLookups)
            {
                objectForValue.Clear();
                innerGroupValueIndexes = new Dictionary<bool, Dictionary<int, Dictionary<string, int>>>();
            }
        }

        /// <summary>
        /// Clears everything that depends on row order, keeping the row contents in objectsCache.
        /// </summary>
        private void ClearSortedObjectCache()
        {
            objectHandles.Clear();
            objectForValue.Clear();
            innerGroupValueIndexes = new Dictionary<bool, Dictionary<int, Dictionary<string, int>>>();
        }

        /// <summary>
        /// Makes the next LoadSummaryValues recompute every total and allows in-memory calculation
        /// again.
        /// </summary>
        private void ClearCustomSummaryInfo()
        {
            totalSummaryValuesIsChanged = true;
            justCallCustomSummaries = false;
            totalSummaryValues.Clear();
            totalSummaryAddedIndexes.Clear();
        }

        /// <summary>
        /// Calculates total summaries in memory over the selected rows, emitting results in the
        /// order AddTotalSummaryValues reads them.
        /// </summary>
        private object[] CalculateCustomServerSummaries(ICollection<ServerModeSummaryDescriptor> visibleSummaries, object[] handles, bool notIn)
        {
            var resultList = new List<object>(visibleSummaries.Count);

            // When every descriptor is Exists or a plain Count, no rows are loaded and an empty
            // array is returned.
            if (IsCustomSummaryExists(visibleSummaries))
            {
                var dataRows = GetDataRowArrayByObjectsHandles(handles, notIn);

                if (IsCustomSummaryFilterExpressionExists())
                    dataRows = dataRows.Where(row => summaryProvider.AllowRowSummary(row)).ToArray();

                foreach (var visibleSummary in visibleSummaries)
                {
                    var summaryType = visibleSummary.SummaryType;

                    if (summaryType != Aggregate.Exists)
                    {
                        var summaryExpression = GridSummaryExpressionConverter.SummaryDescriptorToString(visibleSummary);

                        // Avg is calculated as a sum here; AddTotalSummaryValues later divides it
                        // by a count.
                        if (summaryType == Aggregate.Avg)
                            summaryType = Aggregate.Sum;

                        object result;
                        // The viewer gets the first chance to calculate each summary; the
                        // aggregate engine is used only when it declines.
                        var customSummaryCalculated = listViewer.CalcCustomServerModeSummary(dataRows, summaryType, summaryExpression, out result);

                        if (customSummaryCalculated)
                        {
                            resultList.Add(result);
                        }
                        else if (summaryType != Aggregate.Count ||
                                 IsCustomSummaryExpressionExists(visibleSummary))
                        {
                            var roundValue = summaryEngine.ComputeAggregate(dataRows, summaryType, summaryExpression, SummariesIgnoreNullValues());
                            resultList.Add(roundValue);
                        }

                        // For Avg a count follows the sum: from the viewer when it computed the
                        // sum, otherwise a non-null count when nulls are ignored, or the row count
                        // when a summary filter or custom expression exists.
                        if (visibleSummary.SummaryType == Aggregate.Avg)
                        {
                            var countCustomSummaryCalculated = false;
                            if (customSummaryCalculated)
                            {
                                object result2;
                                countCustomSummaryCalculated = listViewer.CalcCustomServerModeSummary(dataRows, Aggregate.Count, summaryExpression, out result2);
                                if (countCustomSummaryCalculated)
                                {
                                    resultList.Add(result2);
                                }
                            }

                            if (!countCustomSummaryCalculated)
                            {
                                if (SummariesIgnoreNullValues())
                                {
                                    var customCount = summaryEngine.ComputeAggregate(dataRows, Aggregate.Count, summaryExpression, true);
                                    resultList.Add(customCount);

                                }
                                else if (IsCustomSummaryFilterExpressionExists() || IsCustomSummaryExpressionExists(visibleSummary))
                                    resultList.Add(dataRows.Length);
                            }
                        }
                    }
                }
            }

            return resultList.ToArray();
        }

        private bool IsCustomSummaryExists(IEnumerable<ServerModeSummaryDescriptor> summaries)
        {
            // True when some descriptor is neither Exists nor a plain Count without a custom count
            // expression.
            return summaries.Any(x => x.SummaryType != Aggregate.Exists && (x.SummaryType != Aggregate.Count || IsCustomSummaryExpressionExists(x)));
        }

        /// <summary>
        /// Deferred: yields descriptors in index order only when enumerated, reading the index
        /// collection at that time.
        /// </summary>
        private IEnumerable<ServerModeSummaryDescriptor> GetAddedSummaries(IList<ServerModeSummaryDescriptor> summaries, IEnumerable<int> addedSummariesIndexes)
        {
            foreach (var addedSummariesIndex in addedSummariesIndexes)
            {
                yield return summaries[addedSummariesIndex];
            }
        }

        /// <summary>
        /// Loads every target row missing from objectsCache in batches, then returns the target
        /// rows in order; NOT IN targets are all filtered keys except handles.
        /// </summary>
        private DataRow[] GetDataRowArrayByObjectsHandles(object[] handles, bool notIn)
        {
            object[] scannedHandles;

            if (!notIn)
            {
                scannedHandles = handles.Except(objectsCache.Keys).ToArray();
            }
            else
            {
                // Если в хэндлах указано для NOT IN, то нам необходимо выяснить
                // какие объекты не входят в кэш

                // Сначала убедимся,что кеширование ключей произошло
                if (!IsKeyCountValid(objectHandles))
                    GetLoadedKeys(false);

                // NOT IN = ALL - (IN + CACHED)
                scannedHandles = objectHandles.Values.Except(handles).Except(objectsCache.Keys).ToArray();
            }

            // Keys are sent in batches of at most 1024; for example 2500 missing keys give
            // requests of 1024, 1024 and 452.
            const int pageSize = 1024;
            var pageObjectHandles = new List<object>(pageSize);

            for (int i = 0; i < scannedHandles.Length; ++i)
            {
                pageObjectHandles.Add(scannedHandles[i]);
                if (pageObjectHandles.Count == pageSize || i == scannedHandles.Length - 1)
                {
                    var dataTable = new DataTable();
                    dataProvider.LoadRows(dataTable, gridColumns, pageObjectHandles.ToArray());
                    foreach (var row in dataTable.Rows.Cast<DataRow>())
                    {
                        objectsCache[dataProvider.GetRowKey(row)] = row;
                    }
                    pageObjectHandles.Clear();
                }
            }

            var resultHandles = notIn
                                    ? objectHandles.Values.Except(handles).ToArray()
                                    : handles;

            var resultRows = new DataRow[resultHandles.Length];

            for (var i = 0; i < resultHandles.Length; ++i)
            {
                // Every target key has to be in objectsCache by now; the dictionary indexer throws
                // KeyNotFoundException for a key the provider did not return.
                resultRows[i] = objectsCache[resultHandles[i]];
            }

            return resultRows;
        }

        /// <summary>
        /// Merges a full result list, covering every total descriptor position.
        /// </summary>
        private void AddTotalSummaryValues(Dictionary<int, object> allSummaryValues, IList<object> partialSummaryResult, int rowCount)
        {
            AddTotalSummaryValues(allSummaryValues, partialSummaryResult, rowCount, Enumerable.Range(0, totalSummaryInfo.Count));
        }

        /// <summary>
        /// Walks the given descriptor positions in order and consumes partial results in sequence:
        /// a plain Count takes rowCount and nothing from the list, Avg takes a sum and possibly a
        /// count, Exists takes nothing, and every other type takes one value.
        /// </summary>
        private void AddTotalSummaryValues(Dictionary<int, object> allSummaryValues, IList<object> partialSummaryResult, int rowCount, IEnumerable<int> addedSummariesIndexes)
        {
            int partialSummaryResultIndex = 0;
            foreach (var summaryIndex in addedSummariesIndexes)
            {
                var currentSummaryAggregateType = totalSummaryInfo[summaryIndex];

                if (currentSummaryAggregateType.SummaryType == Aggregate.Count &&
                    !IsCustomSummaryExpressionExists(currentSummaryAggregateType))
                {
                    allSummaryValues[summaryIndex] = rowCount;
                }
                else if (currentSummaryAggregateType.SummaryType == Aggregate.Avg)
                {
                    // For example [Count, Avg(p), Max(x)] with nulls not ignored, no summary
                    // filter and no custom expression reads [sum, max] and divides the sum by
                    // rowCount; with nulls ignored it reads [sum, count, max].
                    var summarySum = partialSummaryResult[partialSummaryResultIndex++];
                    var summaryCount = TryToCalcSummariesTotalOnly() || IsCustomSummaryExpressionExists(currentSummaryAggregateType)
                                           ? Convert.ToInt32(partialSummaryResult[partialSummaryResultIndex++])
                                           : rowCount;

                    allSummaryValues[summaryIndex] = summaryEngine.ComputeAverage(summarySum, summaryCount);
                }
                else
                    if (currentSummaryAggregateType.SummaryType == Aggregate.Sum)
                    {
                        var sumValue = partialSummaryResult[partialSummaryResultIndex++];
                        // An empty row set gives a DBNull sum, which is reported as decimal zero.
                        if (sumValue == DBNull.Value && rowCount == 0)
                            sumValue = decimal.Zero;
                        allSummaryValues[summaryIndex] = sumValue;
                    }
                    else if (currentSummaryAggregateType.SummaryType != Aggregate.Exists)
                    {
                        allSummaryValues[summaryIndex] = partialSummaryResult[partialSummaryResultIndex++];
                    }
            }
        }

        /// <summary>
        /// Rebuilds the group tree from scratch; without grouping the root alone covers all rows,
        /// and reading RowCount here may trigger a count query.
        /// </summary>
        private void BuildGroupTree()
        {
            serverModeGroupRoot = new ServerModeGridGroupInfo();

            if (parentGridView.GroupByClause.Length == 0)
            {
                serverModeGroupRoot.ChildDataRowCount = RowCount;
                serverModeGroupRoot.ChildrenGroups = new List<ListSourceGroupInfo>();
                serverModeGroupRoot.StartIndex = 0;
                serverModeGroupRoot.GroupValue = null;
                serverModeGroupRoot.Level = -1;
            }
            else
            {
                // The provider returns one row per deepest group, with group values in columns
                // 0..groupCount-1, the row count in column groupCount and summary columns after
                // it.
                var dataTable = new DataTable();
                dataProvider.GetGroupInfo(dataTable,
                                          parentGridView.GroupByClause,
                                          parentGridView.FilterExpression,
                                          parentGridView.InnerSortClause,
                                          parentGridView.InnerSorting,
                                          parentGridView.SummaryExpressions,
                                          false);

                int currentRow = 0;
                int rowGroupStartIndex = 0;
                // Both counters start at zero and are shared by reference across the whole
                // recursion: currentRow is the table cursor and rowGroupStartIndex the running
                // data-row offset.
                CreateServerModeGroupInfo(serverModeGroupRoot,
                                          -1,
                                          ref currentRow,
                                          dataTable,
                                          ref rowGroupStartIndex);
            }
        }

        /// <summary>
        /// Recursively consumes group rows in order: a leaf takes one row and its count, while an
        /// inner node collects children as long as the rows share its group values down to its
        /// level.
        /// </summary>
        private void CreateServerModeGroupInfo(ServerModeGridGroupInfo parentServerModeGroupInfo, int currentLevel, ref int currentRow, DataTable dataTable, ref int rowGroupStartIndex)
        {
            // Once the table is exhausted the node keeps its fields as constructed.
            if (currentRow >= dataTable.Rows.Count)
                return;

            var currentRowData = dataTable.Rows[currentRow];

            parentServerModeGroupInfo.Level = currentLevel;
            parentServerModeGroupInfo.StartIndex = rowGroupStartIndex;
            // A node at level n takes its value from column n of its first row; the root at level
            // -1 has none.
            parentServerModeGroupInfo.GroupValue = currentLevel < 0 ? null : currentRowData[currentLevel];
            int nextGroupInfo = currentLevel + 1;
            int firstRowInGroup = currentRow;
            parentServerModeGroupInfo.ChildrenGroups = new List<ListSourceGroupInfo>();
            if (currentRow >= dataTable.Rows.Count)
                parentServerModeGroupInfo.ChildDataRowCount = 0;
            else
                if (nextGroupInfo < groupCount)
                {
                    // The root takes all remaining rows; an inner node always takes its first
                    // child, then more while RowsAreEqual matches the first row through
                    // currentLevel; for example rows (A,x,3),(A,y,2),(B,x,4) with groupCount 2
                    // give A(start 0, 5 rows) with x and y, and B(start 5, 4 rows).
                    while (currentRow < dataTable.Rows.Count && (!(parentServerModeGroupInfo.ChildrenGroups.Count != 0 && currentLevel >= 0) || RowsAreEqual(dataTable.Rows[firstRowInGroup],
                                                          dataTable.Rows[currentRow],
                                                          currentLevel)))
                    {
                        var serverModeNextGroupInfo = new ServerModeGridGroupInfo();

                        CreateServerModeGroupInfo(serverModeNextGroupInfo,
                                                  nextGroupInfo,
                                                  ref currentRow,
                                                  dataTable,
                                                  ref rowGroupStartIndex);

                        parentServerModeGroupInfo.ChildDataRowCount += serverModeNextGroupInfo.ChildDataRowCount;

                        parentServerModeGroupInfo.ChildrenGroups.Add(serverModeNextGroupInfo);
                    }
                }
                else
                {
                    // At the deepest level the row count column gives the group size, advances the
                    // running start index and moves the cursor to the next row.
                    var rowCountInGroup = Convert.ToInt32(currentRowData[groupCount]);

                    parentServerModeGroupInfo.ChildDataRowCount = rowCountInGroup;
                    rowGroupStartIndex = rowGroupStartIndex + rowCountInGroup;
                    currentRow = currentRow + 1;
                }

            // The root gets no summaries here; every other node reads summary columns starting
            // after the count column.
            if (currentLevel >= 0)
            {
                CalculateGroupSummaries(parentServerModeGroupInfo, currentRowData, groupCount + 1);
            }
        }

        private void CalculateGroupSummaries(ServerModeGridGroupInfo parentServerModeGroupInfo, DataRow currentRowData, int startIndex)
        {
            CalculateGroupSummaries(parentServerModeGroupInfo,
                                    currentRowData,
                                    startIndex,
                                    Enumerable.Range(0, groupSummaryInfo.Count));
        }

        /// <summary>
        /// Leaves read summary values from consecutive row columns starting at startIndex; inner
        /// nodes combine their children's values, so children must already be computed.
        /// </summary>
        private void CalculateGroupSummaries(ServerModeGridGroupInfo parentServerModeGroupInfo, DataRow currentRowData, int startIndex, IEnumerable<int> addedSummariesIndexes)
        {
            // These lists hold one entry per Avg or custom Count in the order of
            // addedSummariesIndexes, and the parent branch below reads them by running counters,
            // so both sides must be built for the same set.
            parentServerModeGroupInfo.SumsForAverage.Clear();
            parentServerModeGroupInfo.CountsForAverage.Clear();
            parentServerModeGroupInfo.CustomCounts.Clear();
            if (parentServerModeGroupInfo.ChildrenGroups.Count == 0)
            {
                foreach (var addedSummariesIndex in addedSummariesIndexes)
                {
                    var summary = groupSummaryInfo[addedSummariesIndex];
                    switch (summary.SummaryType)
                    {
                        case Aggregate.Avg:
                            // Avg has a separate count column when nulls are ignored, a summary
                            // filter is set or a custom count exists; otherwise the group's row
                            // count is the divisor.
                            var isCustomOrCalculateWithNulls = TryToCalcSummariesTotalOnly() || IsCustomSummaryExpressionExists(summary);
                            var currentSummaryValue = currentRowData[startIndex] as IConvertible;

                            if (currentSummaryValue != null &&
                                currentSummaryValue != DBNull.Value)
                            {
                                var sum = Convert.ToDouble(currentSummaryValue);
                                var count = isCustomOrCalculateWithNulls
                                                ? Convert.ToInt32(currentRowData[++startIndex])
                                                : parentServerModeGroupInfo.ChildDataRowCount;
                                // For example sum 30 and count 4 give 7.5; a count of 0 gives null
                                // instead of a division.
                                if (count > 0)
                                    parentServerModeGroupInfo.SummaryValuesByIndex[addedSummariesIndex] = sum/count;
                                else
                                    parentServerModeGroupInfo.SummaryValuesByIndex[addedSummariesIndex] = null;

                                parentServerModeGroupInfo.SumsForAverage.Add(sum);
                                if (isCustomOrCalculateWithNulls)
                                {
                                    parentServerModeGroupInfo.CountsForAverage.Add(count);
                                }
                            }
                            else
                            {
                                // A null or DBNull sum is stored as is, contributes 0 to parent
                                // sums, and its count column (when present) is still consumed.
                                parentServerModeGroupInfo.SummaryValuesByIndex[addedSummariesIndex] = currentSummaryValue;
                                parentServerModeGroupInfo.SumsForAverage.Add(0);
                                if (isCustomOrCalculateWithNulls)
                                {
                                    var currentCountValue = currentRowData[++startIndex] as IConvertible;
                                    var count = currentCountValue == null || currentCountValue == DBNull.Value
                                                    ? 0
                                                    : Convert.ToInt32(currentCountValue);
                                    parentServerModeGroupInfo.CountsForAverage.Add(count);
                                }
                            }
                            startIndex++;
                            break;

                        case Aggregate.Count:
                            if (IsCustomSummaryExpressionExists(summary))
                            {
                                var count = Convert.ToInt32(currentRowData[startIndex]);
                                parentServerModeGroupInfo.SummaryValuesByIndex[addedSummariesIndex] = count;
                                parentServerModeGroupInfo.CustomCounts.Add(count);

                                startIndex++;
                            }
                            else
                            {
                                // A plain Count uses no column; the group's row count is its
                                // value.
                                parentServerModeGroupInfo.SummaryValuesByIndex[addedSummariesIndex] = parentServerModeGroupInfo.ChildDataRowCount;
                            }
                            break;

                        case Aggregate.Max:
                        case Aggregate.Min:
                        case Aggregate.Sum:
                            parentServerModeGroupInfo.SummaryValuesByIndex[addedSummariesIndex] = currentRowData[startIndex];
                            startIndex++;
                            break;
                        // Other aggregate types consume no column and report null.
                        default:
                            parentServerModeGroupInfo.SummaryValuesByIndex[addedSummariesIndex] = null;
                            break;
                    }
                }
            }
            else
            {
                var customCounterIndex = 0;
                var averageCounterIndex = 0;
                var averageCountCounterIndex = 0;

                foreach (var addedSummariesIndex in addedSummariesIndexes)
                {
                    var summary = groupSummaryInfo[addedSummariesIndex];
                    switch (summary.SummaryType)
                    {
                        case Aggregate.Avg:
                            var groupAverageSum = 0.0;
                            var isCustomOrCalculateWithNulls = TryToCalcSummariesTotalOnly() || IsCustomSummaryExpressionExists(summary);
                            // Without a separate count the divisor is the group's row count; with
                            // one it is the sum of the children's counts, for example sums 30 and
                            // 10 with counts 4 and 1 give 40/5 = 8.
                            int takedCount = isCustomOrCalculateWithNulls ? 0 : parentServerModeGroupInfo.ChildDataRowCount;
                            foreach (ServerModeGridGroupInfo childGroup in parentServerModeGroupInfo.ChildrenGroups)
                            {
                                groupAverageSum += childGroup.SumsForAverage[averageCounterIndex];
                                if (isCustomOrCalculateWithNulls)
                                    takedCount += childGroup.CountsForAverage[averageCountCounterIndex];
                            }
                            if (takedCount > 0)
                                parentServerModeGroupInfo.SummaryValuesByIndex[addedSummariesIndex] = groupAverageSum / takedCount;
                            else
                                parentServerModeGroupInfo.SummaryValuesByIndex[addedSummariesIndex] = null;

                            parentServerModeGroupInfo.SumsForAverage.Add(groupAverageSum);
                            if (isCustomOrCalculateWithNulls)
                            {
                                parentServerModeGroupInfo.CountsForAverage.Add(takedCount);
                                averageCountCounterIndex++;
                            }

                            startIndex++;
                            averageCounterIndex++;
                            break;

                        case Aggregate.Count:
                            if (IsCustomSummaryExpressionExists(summary))
                            {
                                var count = 0;
                                foreach (ServerModeGridGroupInfo childGroup in parentServerModeGroupInfo.ChildrenGroups)
                                {
                                    count += childGroup.CustomCounts[customCounterIndex];
                                }
                                parentServerModeGroupInfo.SummaryValuesByIndex[addedSummariesIndex] = count;
                                parentServerModeGroupInfo.CustomCounts.Add(count);
                                customCounterIndex++;
                            }
                            else
                            {
                                parentServerModeGroupInfo.SummaryValuesByIndex[addedSummariesIndex] = parentServerModeGroupInfo.ChildDataRowCount;
                            }
                            break;

                        // Max and Min compare children's values through IComparable, ignoring
                        // children without a value or with a non-comparable one.
                        case Aggregate.Max:
                            IComparable maxValue = null;
                            foreach (ServerModeGridGroupInfo childGroup in parentServerModeGroupInfo.ChildrenGroups)
                            {
                                object val;
                                if (childGroup.SummaryValuesByIndex.TryGetValue(addedSummariesIndex, out val))
                                {
                                    var cCompVal = val as IComparable;
                                    if (cCompVal != null && (maxValue == null || cCompVal.CompareTo(maxValue) > 0))
                                    {
                                        maxValue = cCompVal;
                                    }
                                }
                            }

                            parentServerModeGroupInfo.SummaryValuesByIndex[addedSummariesIndex] = maxValue;
                            startIndex++;
                            break;
                        case Aggregate.Min:
                            IComparable minValue = null;
                            foreach (ServerModeGridGroupInfo childGroup in parentServerModeGroupInfo.ChildrenGroups)
                            {
                                object val;
                                if (childGroup.SummaryValuesByIndex.TryGetValue(addedSummariesIndex, out val))
                                {
                                    var cCompVal = val as IComparable;
                                    if (cCompVal != null && (minValue == null || cCompVal.CompareTo(minValue) < 0))
                                    {
                                        minValue = cCompVal;
                                    }
                                }
                            }

                            parentServerModeGroupInfo.SummaryValuesByIndex[addedSummariesIndex] = minValue;
                            startIndex++;
                            break;

                        // The parent sum is the children's values converted to double, skipping
                        // null and DBNull, so the result is always a double.
                        case Aggregate.Sum:
                            var groupSum = 0.0;
                            foreach (ServerModeGridGroupInfo childGroup in parentServerModeGroupInfo.ChildrenGroups)
                            {
                                object val;
                                if (childGroup.SummaryValuesByIndex.TryGetValue(addedSummariesIndex, out val))
                                {
                                    var cConValue = val as IConvertible;
                                    if (cConValue != null && cConValue != DBNull.Value)
                                    {
                                        groupSum += Convert.ToDouble(cConValue);
                                    }
                                }
                            }
                            parentServerModeGroupInfo.SummaryValuesByIndex[addedSummariesIndex] = groupSum;
                            startIndex++;
                            break;

                        default:
                            parentServerModeGroupInfo.SummaryValuesByIndex[addedSummariesIndex] = null;
                            break;
                    }
                }
            }

            // Publishes the values aligned with every group descriptor, with null for positions
            // this pass did not fill or that lack an expression.
            var resultSummary = GetChangedSummaryValues(groupSummaryInfo, parentServerModeGroupInfo.SummaryValuesByIndex);
            parentServerModeGroupInfo.SetSummary(resultSummary);
        }

        /// <summary>
        /// Queries only the added group summaries and merges them into the existing tree without
        /// rebuilding its structure.
        /// </summary>
        private void RecalculateGroupSummaryByAddedSummaries()
        {
            if (groupSummaryAddedIndexes.Count > 0 && serverModeGroupRoot != null &&
                serverModeGroupRoot.ChildrenGroups.Count > 0)
            {
                var dataTable = new DataTable();
                var addedGroupSummaries = GetAddedSummaries(groupSummaryInfo, groupSummaryAddedIndexes);
                var expressions = summaryConverter.GetSummaryExpressions(addedGroupSummaries, SummariesIgnoreNullValues());
                // With no expressions no query is made and the walk below gets an empty table, so
                // each node receives a null row.
                if (expressions.Count > 0)
                {
                    dataProvider.GetGroupInfo(dataTable,
                                              parentGridView.GroupByClause,
                                              parentGridView.FilterExpression,
                                              parentGridView.InnerSortClause,
                                              parentGridView.InnerSorting,
                                              expressions,
                                              true);
                }
                // Passed as the table row cursor, not as a column index.
                int startIndex = 0;
                RecalculateGroupSummaryByAddedSummaries(serverModeGroupRoot, dataTable, ref startIndex);
                groupSummaryAddedIndexes.Clear();
            }
        }

        /// <summary>
        /// Post-order walk: children are recalculated first, and the cursor advances by one row
        /// after each deepest-level node, matching one result row per leaf group.
        /// </summary>
        private void RecalculateGroupSummaryByAddedSummaries(ServerModeGridGroupInfo parentServerModeGroupInfo, DataTable dataTable, ref int currentRow)
        {
            // The row is taken before the children advance the cursor, so a leaf gets its own row;
            // the added summary columns are read from column 0 of that table, and the root is
            // recalculated too.
            DataRow currentRowData = dataTable.Rows.Count > 0 ? dataTable.Rows[currentRow] : null;

            foreach (ServerModeGridGroupInfo childGroup in parentServerModeGroupInfo.ChildrenGroups)
            {
                RecalculateGroupSummaryByAddedSummaries(childGroup, dataTable, ref currentRow);
            }

            if (parentServerModeGroupInfo.Level == groupCount - 1)
            {
                currentRow++;
            }

            CalculateGroupSummaries(parentServerModeGroupInfo, currentRowData, 0, groupSummaryAddedIndexes);
        }

        /// <summary>
        /// Compares the group columns from currentLevel down to 0; strings match ordinally ignoring
        /// case, so "abc" and "ABC" fall into one group, other values use Equals.
        /// </summary>
        private bool RowsAreEqual(DataRow firstRow, DataRow secondRow, int currentLevel)
        {
            for (int i = currentLevel; i >= 0; i--)
            {
                var firstData = firstRow[i];
                var secondData = secondRow[i];
                var firstString = firstData as String;
                var secondString = secondData as String;
                if (firstString != null && secondString != null)
                {
                    if (!firstString.Equals(secondString, StringComparison.OrdinalIgnoreCase))
                        return false;
                }
                else
                {
                    if (!Equals(firstData, secondData))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Works out whether the sort changed and whether the grouped columns or their number
        /// changed, relative to groupingOrderByInfo and groupCount.
        /// </summary>
        private void GetChanges(ICollection<ServerModeOrderDescriptor[]> newColumnSortInfo, int newGroupCount, out bool sortChanged, out bool groupListChanged, out bool groupCountChanged)
        {
            groupCountChanged = groupCount != newGroupCount;
            // A different group count always counts as a change of the grouped columns.
            groupListChanged = groupCountChanged;

            if (groupingOrderByInfo == null || groupingOrderByInfo.Count == 0)
            {
                // With no previous sort, any non-empty new sort is a change.
                sortChanged = newColumnSortInfo != null && newColumnSortInfo.Count > 0;
            }
            else if (newColumnSortInfo == null || newColumnSortInfo.Count == 0)
            {
                sortChanged = true;
            }
            else if (groupingOrderByInfo.Count != newColumnSortInfo.Count)
            {
                // Different lengths always change the sort; the grouped columns change only if one
                // of the first newGroupCount descriptors differs, for example old [A,B,C] and new
                // [A,B] with one group compare only A.
                sortChanged = true;
                if (!groupListChanged)
                {
                    for (int i = 0; i < newGroupCount; i++)
                    {
                        var currentGroupBy = groupingOrderByInfo.ElementAt(i);
                        var newGroupBy = newColumnSortInfo.ElementAt(i);
                        if (!GridSortInfoComparer.Equals(currentGroupBy, newGroupBy))
                        {
                            groupListChanged = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                sortChanged = false;
                // Same length: the first differing position marks a sort change, and also a group
                // change when it lies within the grouped columns.
                for (int i = 0; i < newColumnSortInfo.Count; i++)
                {
                    var currentSort = groupingOrderByInfo.ElementAt(i);
                    var newSort = newColumnSortInfo.ElementAt(i);
                    if (!GridSortInfoComparer.Equals(currentSort, newSort))
                    {
                        sortChanged = true;
                        if (i < newGroupCount)
                            groupListChanged = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns whether the summary lists differ and, through addedIndexes, which new positions
        /// need values; a length change marks every new position as added.
        /// </summary>
        private bool AddSummaries(ICollection<ServerModeSummaryDescriptor> currentSummaries, ICollection<ServerModeSummaryDescriptor> summariesToChange, out ICollection<int> addedIndexes)
        {
            // проверим длину двух коллекций
            if (currentSummaries.Count != summariesToChange.Count)
            {
                addedIndexes = Enumerable.Range(0, summariesToChange.Count).ToList();
                return true;
            }

            bool needToRefresh = false;
            addedIndexes = new List<int>();

            IList<ServerModeSummaryDescriptor> currentSummaryList = currentSummaries.ToList();
            IList<ServerModeSummaryDescriptor> toChangeSummaryList = summariesToChange.ToList();

            for (int i = 0; i < currentSummaryList.Count; i++)
            {
                ServerModeSummaryDescriptor currentItem = currentSummaryList[i];
                ServerModeSummaryDescriptor toChangeItem = toChangeSummaryList[i];

                // Descriptors are compared position by position; a differing one is queued only if
                // it has an expression or is a Count, for example old [Sum(a), Count] and new
                // [Sum(b), Count] queue only 0.
                if (!serverModeSummaryDescriptorEqualityComparer.Equals(currentItem, toChangeItem))
                {
                    needToRefresh = true;
                    if (toChangeItem.SummaryExpression != null || toChangeItem.SummaryType == Aggregate.Count)
                        addedIndexes.Add(i);
                }
            }

            return needToRefresh;
        }

        /// <summary>
        /// Loads uncached rows near the index in one request and stores each returned row under its
        /// provider key.
        /// </summary>
        private void RefreshObjectsInCache(int startRowIndex)
        {
            var handles = GetPageObjectsHandles(startRowIndex);

            var dataTable = new DataTable();
            dataProvider.LoadRows(dataTable, gridColumns, handles);

            foreach (var row in dataTable.Rows.Cast<DataRow>())
            {
                var dataHandle = dataProvider.GetRowKey(row);
                objectsCache[dataHandle] = row;
            }
        }

        /// <summary>
        /// Collects uncached keys from startRowIndex forward for up to pageSize rows, then backward
        /// for up to pageSize-1 rows; for example start 50 and size 30 cover 50..79 and 49..21.
        /// </summary>
        private object[] GetPageObjectsHandles(int startRowIndex)
        {
            var pageObjectHandles = new List<object>();

            int pageSize = GetPageSize(startRowIndex);

            for (var i = startRowIndex; i < startRowIndex + pageSize && i < RowCount; ++i)
            {
                // Each position may trigger a key window load through GetKeyAt.
                var oOb = GetKeyAt(i);

                if (oOb != null && !objectsCache.ContainsKey(oOb))
                {
                    pageObjectHandles.Add(oOb);
                }
            }

            for (var i = startRowIndex - 1; i > startRowIndex - pageSize; --i)
            {
                if (i < 0) break;
                var oOb = GetKeyAt(i);

                if (oOb != null && !objectsCache.ContainsKey(oOb))
                {
                    pageObjectHandles.Add(oOb);
                }
            }

            return pageObjectHandles.ToArray();
        }

        private int GetPageSize(int startRowIndex)
        {
            // Away from the top, at least 20 rows are loaded; for example viewer PageSize 10 gives
            // 10 at index 0 and 20 at index 5.
            return startRowIndex == 0 ? listViewer.PageSize : Math.Max(listViewer.PageSize, 20);
        }

        private void ResetRowCount()
        {
            rowCount = -1;
        }

        private bool IsSummariesEnable()
        {
            // Summaries count as disabled when the viewer has no summary host.
            return summaryHost != null && summaryHost.SummariesEnabled;
        }

        private bool SummariesIgnoreNullValues()
        {
            // Without a summary host nulls are ignored.
            return summaryHost == null || summaryHost.SummariesIgnoreNullValues;
        }

        private bool IsCustomSummaryFilterExpressionExists()
        {
            return summaryProvider != null && !string.IsNullOrEmpty(summaryProvider.SummaryFilter.FilterExpression);
        }

        /// <summary>
        /// When true, Avg results carry their own count instead of dividing by the row count.
        /// </summary>
        private bool TryToCalcSummariesTotalOnly()
        {
            return SummariesIgnoreNullValues() || IsCustomSummaryFilterExpressionExists();
        }

        #region Count only summaries

        /// <summary>
        /// A summary has a custom count when the provider returns a non-empty count expression (the
        /// average variant for Avg) for a Count descriptor over the same expression; without a
        /// provider it never does.
        /// </summary>
        private bool IsCustomSummaryExpressionExists(ServerModeSummaryDescriptor summary)
        {
            if (summaryProvider == null)
                return false;

            var customSummary = new ServerModeSummaryDescriptor(summary.SummaryExpression, Aggregate.Count);
            var currentCustomSummaryExpression = GridSummaryExpressionConverter.SummaryDescriptorToString(customSummary);

            var calcCustomSummaryExpression = summary.SummaryType == Aggregate.Avg
                ? summaryProvider.GetCustomCountForAvgExpression(currentCustomSummaryExpression)
                : summaryProvider.GetCustomCountExpression(currentCustomSummaryExpression);

            return !string.IsNullOrEmpty(calcCustomSummaryExpression.Expression);
        }

        #endregion

        #endregion

        #region Custom Summaries

        /// <summary>
        /// Each handler replaces the converter's expression with the provider's custom one for the
        /// field; without a summary provider the event arguments are left unchanged.
        /// </summary>
        private void SummaryConverter_DataProviderCustomSum(object sender, DataProviderCustomSummaryEventArgs e)
        {
            if (summaryProvider != null)
                e.SummaryExpression = summaryProvider.GetCustomSumExpression(e.FieldName);
        }

        private void SummaryConverter_DataProviderCustomMin(object sender, DataProviderCustomSummaryEventArgs e)
        {
            if (summaryProvider != null)
                e.SummaryExpression = summaryProvider.GetCustomMinExpression(e.FieldName);
        }

        private void SummaryConverter_DataProviderCustomMax(object sender, DataProviderCustomSummaryEventArgs e)
        {
            if (summaryProvider != null)
                e.SummaryExpression = summaryProvider.GetCustomMaxExpression(e.FieldName);
        }

        private void SummaryConverter_DataProviderCustomCount(object sender, DataProviderCustomSummaryEventArgs e)
        {
            if (summaryProvider != null)
                e.SummaryExpression = summaryProvider.GetCustomCountExpression(e.FieldName);
        }

        private void SummaryConverter_DataProviderCustomCountForAvg(object sender, DataProviderCustomSummaryEventArgs e)
        {
            if (summaryProvider != null)
                e.SummaryExpression = summaryProvider.GetCustomCountForAvgExpression(e.FieldName);
        }

        #endregion
    }
}
