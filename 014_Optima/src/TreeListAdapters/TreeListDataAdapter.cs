/*
 * Serves a DevExpress virtual tree list. The whole key hierarchy is loaded up front, and row data
 * is fetched lazily, page by page, only for nodes that come into view. The constructor subscribes
 * to the control's scroll, resize, expand/collapse, layout, reload, sort and filter events, and
 * most of them funnel into LoadNextDataPage, which collects the keys of unloaded visible nodes and
 * asks the data provider for those rows. Several pieces of state are shared: the hierarchy, the
 * active where clause, the last sort and a cache of key lookups. Filter and sort changes clear
 * that cache and make the control refresh its data. BeginUpdate/EndUpdate and ReloadData suppress
 * page fetches while the tree is being rebuilt. Summaries are computed from the hierarchy for
 * counts and delegated to the provider's summary interface for other aggregates, optionally
 * restricted to the selected rows.
 */
using Optima.Common.DataAccess;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.TreeLists;
using Optima.Common.View.WinForms.Controls.TreeLists.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace TreeListAdapters
{

    /// <summary>
    /// Implementacja in-process serwera danych dla kontrolki <see cref="Optima.Common.View.WinForms.Controls.OpTreeList"/>.    
    /// </summary>
    internal class TreeListDataAdapter : TreeListAdapterBase, Optima.Common.View.WinForms.Controls.TreeLists.ITreeListDataAdapter, ITreeSummaryAdapter, IUpdatableDataAdapter
    {
        #region Private fields and constants
        /// <summary>
        /// Rows fetched per page when the control's PageSize is 0. LoadNextDataPage also uses it to
        /// bound how far it scans, which is about two pages past the top visible node.
        /// </summary>
        private static readonly int DefaultPageSize = 50;
        /// <summary>
        /// Capacity of queryCache. AddToQueryCache evicts entries once the count reaches this value
        /// before adding, so at most this many lookups are held.
        /// </summary>
        private static readonly int queryCacheMaxSize = 10;
        /// <summary>
        /// Maps a "field|text" key to the row keys returned by GetMatchingKeys. The results depend
        /// on both the filter and the sort, so the cache is emptied whenever either changes and on
        /// Refresh.
        /// </summary>
        private Dictionary<string, object[]> queryCache = new Dictionary<string, object[]>();
        /// <summary>
        /// Source of the hierarchy, rows, keys and columns. Summaries are only available when it
        /// also implements ITreeSummaryProvider.
        /// </summary>
        private Optima.Common.DataAccess.ITreeDataProvider dataProvider;
        private Optima.Common.View.WinForms.Controls.OpTreeList treeList;
        private IDataViewer dataViewer;
        // Przechowanie ostatniego sortowania:
        private string[] sortingExpressions = new string[]{};

        /// <summary>
        /// Key structure of the whole filtered set (keys and parent/child links), loaded at once by
        /// ReloadTree. Row data is loaded separately, so Count here is the number of nodes whether
        /// or not their rows are loaded yet.
        /// </summary>
        private TreeListHierarchy treeListHierarchy = new TreeListHierarchy();
        /// <summary>
        /// Owns the control's nodes: it fills the tree, attaches loaded row lists to nodes and
        /// finds nodes by key.
        /// </summary>
        private OpTreeListServerModeVirtualDataHelper virtualDataHelper;

        /// <summary>
        /// Set when a page load was asked for but not possible at the time (reloading, inside an
        /// update, or the control was locked). The next LayoutUpdated retries the load.
        /// </summary>
        private bool needsDataFetch;

        /// <summary>
        /// True while ReloadData or a BeginUpdate/EndUpdate bracket runs. It blocks
        /// LoadNextDataPage so no fetch runs against half-reset counters.
        /// </summary>
        private bool isDataReloading;

        /// <summary>
        /// Rows loaded so far; AllLoaded compares it with the hierarchy count. ReloadData resets it
        /// to 0, each page adds its key count, and LoadAllData2 sets it to the full count.
        /// </summary>
        private int loadedRowsCount;

        /// <summary>
        /// Where clause built from the control's filter criteria; empty means no filter. It is
        /// passed to hierarchy loading, matching-key lookups and summaries.
        /// </summary>
        private string activeListFilterExpression = string.Empty;

        /// <summary>
        /// Columns of the loaded data, or null while not yet known. GetDataColumns rebuilds it
        /// lazily, or it is taken from the first page loaded after a ReloadData reset.
        /// </summary>
        private DataColumnCollection dataColumnCollection;
        /// <summary>
        /// Caret position of the text editor saved just before focus moves, restored when the
        /// editor reopens on a filter node; -1 means nothing is saved.
        /// </summary>
        private int editSelectionStart = -1;

        #endregion

        #region .ctors

        /// <summary>
        /// Wires all control events before the first load, because loading itself raises events
        /// that must reach this adapter. It then loads the full hierarchy once, using the current
        /// sort and an empty filter.
        /// </summary>
        public TreeListDataAdapter(
            Optima.Common.View.WinForms.Controls.OpTreeList visualOwner,
            Optima.Common.DataAccess.ITreeDataProvider dataProvider,
            Optima.Common.View.WinForms.Controls.TreeLists.Data.OpTreeListServerModeVirtualDataHelper serverModeVirtualDataHelper)
        {
            virtualDataHelper = serverModeVirtualDataHelper;
            this.dataProvider = dataProvider;
            treeList = visualOwner;
            // Cell values are pulled from the row attached to each node when the control asks for
            // them, so a node whose page is not loaded yet leaves CellData unset.
            visualOwner.VirtualTreeGetCellValue += visualOwner_VirtualTreeGetCellValue;

            // Scrolling, resizing, expanding and collapsing all change which nodes are visible, so
            // each handler ends in LoadNextDataPage.
            visualOwner.TopVisibleNodeIndexChanged += new EventHandler(visualOwner_TopVisibleNodeIndexChanged);
            ((Control)visualOwner).SizeChanged += new EventHandler(visualOwner_SizeChanged);

            visualOwner.AfterExpand += visualOwner_AfterExpand;
            visualOwner.AfterCollapse += visualOwner_AfterCollapse;
            // LayoutUpdated retries a fetch that was deferred while loading was blocked.
            visualOwner.LayoutUpdated += new EventHandler(visualOwner_LayoutUpdated);

            visualOwner.NodesReloaded += new EventHandler(visualOwner_NodesReloaded);

            // StartSorting decides whether the sort really changed and refreshes; EndSorting
            // fetches rows for the newly visible order.
            visualOwner.StartSorting += new EventHandler(visualOwner_StartSorting);
            visualOwner.EndSorting += new EventHandler(visualOwner_EndSorting);

            visualOwner.FocusedNodeChanging += new EventHandler(visualOwner_FocusedNodeChanging);

            // BeforeFilterNodes cancels the control's own filtering and turns its criteria into
            // activeListFilterExpression. FilterNode marks every node handled, so rows are
            // filtered by the provider rather than by the control.
            visualOwner.BeforeFilterNodes += new CancelEventHandler(visualOwner_BeforeFilterNodes);
            visualOwner.AfterFilterNodes += new EventHandler(visualOwner_AfterFilterNodes);

            visualOwner.EditorForNodeShown += new EventHandler(visualOwner_EditorForNodeShown);

            visualOwner.FilterNode += new FilterNodeEventHandler(visualOwner_FilterNode);
            dataViewer = visualOwner;
            dataViewer.FieldNamesChanged += new EventHandler<Optima.Common.View.WinForms.Controls.DataViewerFieldNamesChangedEventArgs>(visualOwner_FieldNamesChanged);
            
            visualOwner.OptionsFilter.FilterMode = FilterMode.Standard;

            // Applies to custom-field columns that exist when the adapter is created; columns
            // configured later go through ConfigureCustomColumn.
            DisableSortingForCustomFields();     

            // Seeds the last known sort, so the first StartSorting only refreshes if the order
            // actually differs.
            sortingExpressions = visualOwner.SortingExpressions;

            // Podczas pierwszego wejścia pobierana jest informacja o drzewie całego zbioru
            ReloadTree();
        }
        #endregion

        #region Public properties

        /// <summary>
        /// The where clause currently applied; empty when no filter is active.
        /// </summary>
        public string ActiveFilterExpression
        {
            get { return activeListFilterExpression; }
        }

        IListDataProvider Optima.Common.View.WinForms.Controls.TreeLists.ITreeListDataAdapter.DataProvider
        {
            get { return dataProvider; }
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Returns the stored array itself, not a copy. It holds the sort last captured by the
        /// constructor, Refresh, FieldNamesChanged or isSortingChanged.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public string[] GetSortingExpressions()
        {
            return sortingExpressions;
        }
        /// <summary>
        /// Zwraca liczbę węzłów w strukturze hierarchii drzewa.
        /// </summary>
        /// <returns>Liczba węzłów w strukturze hierarchii.</returns>
        public int GetHierarchyCount()
        {
            return treeListHierarchy.Count;
        }
        /// <summary>
        /// Zwraca liczbę wierszy wszystkich stron danych.
        /// </summary>
        /// <returns>Liczba wierszy wszystkich stron danych.</returns>
        public int GetTotalRowCount()
        {
            // Passes an empty filter, so the count covers all rows regardless of the active
            // filter. GetHierarchyCount, in contrast, reflects the filtered hierarchy.
            return dataProvider.GetTotalCount(string.Empty);
        }
        /// <summary>
        /// Zwraca wartość true, jeżeli klucz występuje w strukturze drzewiastej, false w przeciwnym wypadku.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool ContainsKey(object key)
        {
            return treeListHierarchy.ContainsKey(key);
        }
        /// <summary>
        /// Zwraca liczbę dzieci dla noda, którego wartość klucza przekazana jest w parametrze na wejściu.
        /// </summary>
        /// <param name="key"></param>
        /// <returns>Liczba dzieci dla noda o kluczu przekazanym w parametrze na wejściu.</returns>
        public int GetChildCount(object key)
        {
            // A null key yields 0 without consulting the hierarchy.
            if (key == null)
                return 0;

            return treeListHierarchy.GetChildCount(key);
        }
        /// <summary>
        /// Zwraca klucze dzieci noda o określonym kluczu.
        /// </summary>
        /// <param name="key">Klucz noda, którego dzieci chcemy otrzymać.</param>
        /// <returns></returns>
        public IList GetChildKeys(object key)
        {
            return treeListHierarchy.GetChildKeys(key);
        }

        /// <summary>
        /// Zwraca listę wszystkich potomków danego węzła drzewa (z uwzględnienijem potomków potomków).
        /// </summary>
        /// <param name="key">Wartość identyfikatora węzła.</param>
        /// <returns>Lista wszystkich potomków danego węzła drzewa.</returns>
        public IList GetAllDescendantKeys(object key)
        {
            return treeListHierarchy.GetAllDescendantKeys(key) as List<object>;
        }

        /// <summary>
        /// Zwraca klucz węzła i klucze jego wszystkich potomków (z uwzględnienijem potomków potomków).
        /// </summary>
        /// <param name="key">Wartość identyfikatora węzła.</param>
        /// <returns>Klucz węzła i jego wszystkich potomków.</returns>
        public object[] GetCurrentAndDescendantKeys(object key)
        {
            return treeListHierarchy.GetCurrentAndDescendantKeys(key) as object[];
        }

        public IList GetAllAncestorKeys(object key)
        {
            return treeListHierarchy.GetAllAncestorKeys(key);
        }
        /// <summary>
        /// Zwraca wartość klucza noda.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public object GetNodeKey(object node)
        {
            // Nodes may be a DataRowView or a DataRow. Any other object, or null, yields a null
            // key.
            DataRow row = DataRowFrom(node);
            if (row != null)            
                return dataProvider.GetRowKey(row);
            return null;
        }
        /// <summary>
        /// Zwraca kolumny aktualnie załadowanej strony danych.
        /// </summary>
        /// <returns></returns>
        public DataColumnCollection GetDataColumns()
        {
            // Built once per reset for the current field names. SynchronizeColumns runs only on
            // this first build, not on every call.
            if (dataColumnCollection == null) 
            {
                dataColumnCollection = dataProvider.GetDataColumnCollection(dataViewer.FieldNames);
                treeList.SynchronizeColumns();
            }
            return dataColumnCollection;
        }
        /// <summary>
        /// Zwraca pojedynczego rekordu na podstawie wartości klucza.
        /// </summary>
        /// <param name="key">Klucz pojedynczego rekordu.</param>
        /// <returns>Pojedynczy rekord na podstawie wartości klucza.</returns>
        public DataRow GetRowByKey(object key)
        {            
            // Fetched directly from the provider with the current field names, not from loaded
            // pages, so it works for rows not yet loaded.
            return dataProvider.GetRowByKey(key, dataViewer.FieldNames);
        }
        /// <summary>
        /// Szuka noda, którego klucz przekazany jest w parametrze na wejściu.
        /// </summary>
        /// <param name="key">Klucz noda, którego chcemy znaleźć.</param>
        /// <returns>Zwraca TreeListNode na wejściu z wartością klucza <paramref name="key"/>.</returns>
        public DevExpress.XtraTreeList.Nodes.TreeListNode GetNodeByKey(object key)
        {
            return virtualDataHelper.GetNodeByKey(key);
        }

        /// <summary>
        /// Linear pass over the hierarchy in index order that keeps every key not in masterRowKeys.
        /// Example: hierarchy [1,2,3] and master [2] give [1,3]. Cost grows with hierarchy size
        /// times the cost of Contains on the list.
        /// </summary>
        public object[] InvertedKeys(IList<object> masterRowKeys)
        {            
            List<object> result = new List<object>();
            for (int i = 0; i < treeListHierarchy.Count; i++)
            {
                object key = treeListHierarchy[i];
                if (!masterRowKeys.Contains(key)) result.Add(key);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Depth-first walk from the root's children. In normal mode it returns the selected keys
        /// that exist in the hierarchy; in inverted mode it returns the unselected ones. In both
        /// modes each parent comes before its children. An empty hierarchy gives an empty array.
        /// </summary>
        public object[] GetFilteredKeys(IList<object> masterRowKeys, bool isInvertedSelectionMode)
        {
            List<object> masterKeysList = new List<object>();            
            if (treeListHierarchy.Count > 0)
            {
                EnumerateKeys(
                    masterRowKeys,
                    isInvertedSelectionMode,
                    treeListHierarchy.GetChildKeys(NodeData.RootValue),
                    ref masterKeysList);
            }
            return masterKeysList.ToArray();
        }

        /// <summary>
        /// Each key is tested on its own, so selecting a parent does not include its children. The
        /// walk descends into a node's children before moving to the next sibling and appends to
        /// the shared list. Example: root children [A,B], A has child C, selection [C], normal mode
        /// gives [C]; inverted mode gives [A,B].
        /// </summary>
        private void EnumerateKeys(IList<object> masterRowKeys, bool isInvertedSelectionMode, IList nodes, ref List<object> masterKeysList)
        {
            if (nodes != null && nodes.Count != 0)
            {
                for (int i = 0; i < nodes.Count; i++)
                {
                    object key = nodes[i];

                    if (masterRowKeys.Contains(key))
                    {
                        if (!isInvertedSelectionMode)
                            masterKeysList.Add(key);
                    }
                    else if (isInvertedSelectionMode)
                    {
                        masterKeysList.Add(key);
                    }

                    EnumerateKeys(masterRowKeys, isInvertedSelectionMode, treeListHierarchy.GetChildKeys(key), ref masterKeysList);
                }
            }
        }

        /// <summary>
        /// Order matters: the sort is captured first so ReloadTree uses it, and cached lookups are
        /// dropped because they were built with the old sort or filter. The hierarchy is reloaded
        /// before the data source, and ReloadData resets the loaded count and columns.
        /// </summary>
        public void Refresh()
        {
            this.sortingExpressions = this.treeList.SortingExpressions;
            ClearQueryCache();
            ReloadTree();

            ReloadData();
        }
        /// <summary>
        /// Zwraca wartość podsumowania pola dla węzłów podległych węzłowi nadrzędnemu.
        /// </summary>
        /// <param name="childNodes"></param>
        /// <param name="fieldName"></param>
        /// <param name="summaryItemType"></param>
        /// <param name="summaryMode"></param>
        /// <returns></returns>
        public object GetSummaryValue(TreeListNodes childNodes, string fieldName, SummaryItemType summaryItemType,
            TreeListSummaryMode summaryMode)
        {
            // Providers without ITreeSummaryProvider give no summaries; the method returns null.
            if (dataProvider is ITreeSummaryProvider)
            {
                ITreeSummaryProvider summaryDataProvider = dataProvider as ITreeSummaryProvider;

                var parentNode = childNodes.ParentNode as OpTreeListNode;
                // Nodes whose parent is not an OpTreeListNode are top-level, so their summary is
                // taken under the root key.
                object parentKey = parentNode == null ? NodeData.RootValue : parentNode.Key;
                
                string aggregateFunction = GetAggregateFunction(summaryItemType);

                // Custom, None and unknown types have no function name, so the result is null.
                if (!string.IsNullOrEmpty(aggregateFunction))
                {
                    // Builds an expression such as "SUM(Amount)" for field Amount, listing the
                    // field it reads.
                    var expr = new SummaryExpression(aggregateFunction + "(" + fieldName + ")", new[] { fieldName });
                    expr.OriginalAggregateFunction = GetAggregateFunctionAsEnum(summaryItemType);

                    // Selected-rows mode restricts every summary to the selection; in inverted
                    // mode the selection lists the excluded rows.
                    if (treeList.SummariesForSelectedNodes)
                    {
                        //Obliczanie sumy dla zazanczonych wierszy
                        object[] masterRowKeys = treeList.SelectedItems;

                        object[] rowKeys = null;

                        if (masterRowKeys.Length > 0)
                        {
                            // For the root in Full mode the count comes straight from the
                            // selection size. Example: 100 nodes and 30 selected give 30, or 70 in
                            // inverted mode. Other aggregates pass the selection to the provider,
                            // with the flag telling whether the keys are included or excluded.
                            if (object.Equals(parentKey, NodeData.RootValue) && summaryMode == TreeListSummaryMode.Full)
                            {
                                if (summaryItemType == SummaryItemType.Count)
                                {
                                    if (treeList.InvertedSelectionMode)
                                    {
                                        return treeListHierarchy.Count - masterRowKeys.Length;
                                    }
                                    return masterRowKeys.Length;
                                }
                                return summaryDataProvider.GetSummary(
                                            expr,
                                            activeListFilterExpression,
                                            masterRowKeys,
                                            !treeList.InvertedSelectionMode);
                            }

                            // Below the root, or in the other modes, candidate keys are chosen by
                            // mode: Full takes all descendants, BranchOnly the direct children,
                            // LeafOnly the leaves under the parent. They are then intersected with
                            // the selection, or reduced by it in inverted mode.
                            List<object> descendantsKeys = null;
                            if (summaryMode == TreeListSummaryMode.Full)
                            {
                                descendantsKeys = treeListHierarchy.GetAllDescendantKeys(parentKey);
                            }
                            else if (summaryMode == TreeListSummaryMode.BranchOnly)
                            {
                                descendantsKeys =
                                    new List<object>(
                                        treeListHierarchy.GetChildKeys(parentKey).ToArray<object>());
                            }
                            else // TreeListSummaryMode.LeafOnly
                            {
                                descendantsKeys = new List<object>((object[])treeListHierarchy.GetLeafKeys(parentKey));
                            }

                            if (treeList.InvertedSelectionMode)
                            {
                                // Example: children [a,b,c] with [b] selected in inverted mode
                                // give [a,c].
                                rowKeys = descendantsKeys.Except(masterRowKeys).ToArray();
                            }
                            else
                            {
                                rowKeys = descendantsKeys.Intersect(masterRowKeys).ToArray();
                            }
                        }
                        else if (treeList.InvertedSelectionMode)
                        {
                            if (summaryMode == TreeListSummaryMode.Full)
                            {
                                rowKeys = ((List<object>)treeListHierarchy.GetAllDescendantKeys(parentKey)).ToArray();
                            }
                            else if (summaryMode == TreeListSummaryMode.BranchOnly)
                            {
                                rowKeys = treeListHierarchy.GetChildKeys(parentKey).ToArray<object>();
                            }
                            else // TreeListSummaryMode.LeafOnly
                            {
                                rowKeys = ((object[])treeListHierarchy.GetLeafKeys(parentKey)).ToArray();
                            }
                        }

                        // Count is the number of keys, computed locally. Other aggregates are
                        // computed by the provider on exactly these keys, with true meaning the
                        // keys are included.
                        if (rowKeys != null && rowKeys.Length > 0)
                        {
                            if (summaryItemType == SummaryItemType.Count)
                            {
                                return rowKeys.Count();
                            }
                            return summaryDataProvider
                                .GetSummary(
                                    expr,
                                    activeListFilterExpression,
                                    rowKeys,
                                    true);
                        }
                        else
                        {
                            // An empty selection gives 0 for Count, Sum and Average, and null
                            // otherwise.
                            return GetNullValueForAggregateFunction(summaryItemType);
                        }
                    }
                    else
                    {
                        // Without a selection restriction, counts come from the hierarchy alone;
                        // the root in Full mode uses the hierarchy's total count.
                        if (summaryItemType == SummaryItemType.Count)
                        {
                            if (summaryMode == TreeListSummaryMode.Full)
                            {
                                if (object.Equals(parentKey, NodeData.RootValue))
                                {
                                    return treeListHierarchy.Count;
                                }
                                else
                                    return treeListHierarchy.GetAllDescendantCount(parentKey);
                            }
                            else if (summaryMode == TreeListSummaryMode.LeafOnly)
                            {
                                return treeListHierarchy.GetLeafKeysCount(parentKey);
                            }
                            else // TreeListSummaryMode.BranchOnly
                            {
                                return treeListHierarchy.GetChildCount(parentKey);
                            }
                        }
                        else
                        {
                            if (summaryMode == TreeListSummaryMode.Full)
                            {
                                if (object.Equals(parentKey, NodeData.RootValue))
                                {
                                    // The root in Full mode covers the whole filtered set, so no
                                    // key list is passed.
                                    return summaryDataProvider
                                        .GetSummary(
                                            expr,
                                            activeListFilterExpression);
                                }
                                else
                                {
                                    return summaryDataProvider
                                        .GetSummary(
                                            expr,
                                            activeListFilterExpression,
                                            ((List<object>)treeListHierarchy.GetAllDescendantKeys(parentKey)).ToArray(),
                                            true);
                                }
                            }
                            else
                            {
                                if (summaryMode == TreeListSummaryMode.LeafOnly)
                                {
                                    return summaryDataProvider
                                        .GetSummary(
                                            expr,
                                            activeListFilterExpression,
                                            (object[])treeListHierarchy.GetLeafKeys(parentKey),
                                            true);
                                }
                                else // TreeListSummaryMode.BranchOnly
                                {
                                    // BranchOnly passes only the parent key instead of a key
                                    // array.
                                    return summaryDataProvider
                                        .GetSummary(
                                            expr,
                                            activeListFilterExpression,
                                            parentKey);
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Zwraca pustą wartość dla funkcji agregującej
        /// </summary>
        /// <param name="aggregateExpression"></param>
        /// <returns></returns>
        private object GetNullValueForAggregateFunction(SummaryItemType aggregateExpression)
        {
            // Empty results give 0 for Count, Sum and Average. Min, Max and any other type give
            // null, since they have no value over zero rows.
            if (!aggregateExpression.In(SummaryItemType.Count, SummaryItemType.Sum, SummaryItemType.Average))
                return null;

            return 0;
        }
        /// <summary>
        /// Zwraca klucze wszystkich wierszy, które spełniają aktywne wyrażenie filtrujące 
        /// oraz warunek rozpoczynania się wartości pola <paramref name="columnFieldName"/> od tekstu <paramref name="startsWithFilter"/>.
        /// </summary>
        /// <param name="startsWithFilter">Tekst, od którego zaczyna się wartość pola.</param>
        /// <param name="columnFieldName">Pole tabeli danych.</param>
        /// <returns>Tablica kluczy pasujących wierszy.</returns>
        public object[] GetMatchingKeys(string startsWithFilter, string columnFieldName)
        {
            // Keys of rows that satisfy the active filter combined with a starts-with condition on
            // the field, in the current sort order.
            object[] keys = new object[0];

            // The cache is keyed by field name and startsWithFilter text, so each text for a field
            // is cached separately until the cache is cleared by a filter, sort or Refresh.
            string cacheKey = columnFieldName + "|" + startsWithFilter;
            if (TryGetCachedAllMatchingKeys(cacheKey, ref keys))
                return keys;

            // Without a provider the empty array is returned and nothing is cached.
            if (dataProvider != null)            
            {
                var keysColl =
                    dataProvider.GetAllMatchingKeys(
                        OpTreeListFilterExpressionHelper.ConcatFilters(activeListFilterExpression,
                        BuildStartsWithFilter(startsWithFilter, columnFieldName)),
                        GetSortingExpressions()
                        );
                keys = keysColl.ToArray();

                AddToQueryCache(cacheKey, keys);
            }
            return keys;
        }
        /// <summary>
        /// Zwraca wartość dla węzła, który jest następny/poprzedni względem węzła o wartości klucza <paramref name="key"/>
        /// w zależności od wartość parametru <paramref name="goNext"/> (najbliższego w kolejności kluczy).
        /// </summary>
        /// <param name="key">Klucz względem którego będziemy przechodzić do kolejnego lub poprzedniego węzła.</param>
        /// <param name="childPropertyNames">Tablica przekazywana do wyszukiwania w strukturze hierarchii.</param>
        /// <param name="goNext">True - szuka kolejnych wartości, false - szuka poprzednich wartości.</param>
        /// <param name="ignoreFirst">True - ignoruje pierwszą wartość, false - uwzględnia pierwszą wartość.</param>
        /// <param name="limitSiblings">True - szuka wartości wśród syblingów (na tym samym poziomiu - tego samego rodzica).</param>
        /// <returns>Zwraca wartość dla węzła, który jest następny/poprzedni względem węzła o wartości klucza <paramref name="key"/>
        /// w zależności od wartość parametru <paramref name="goNext"/> (najbliższego w kolejności kluczy).<br/>
        /// W razie nie znalezienia wartości, zwraca null.
        /// </returns>
        public object FindNodeKey(object key, object[] childPropertyNames, bool goNext, bool ignoreFirst, bool limitSiblings)
        {
            // A null key or null property names gives null without searching.
            if (key != null && childPropertyNames != null)
            {
                return treeListHierarchy.FindKey(key, childPropertyNames, goNext, ignoreFirst, limitSiblings);                
            }
            return null;
        }

        /// <summary>
        /// The flag is not counted: one EndUpdate clears it even after nested BeginUpdate calls.
        /// </summary>
        public void BeginUpdate()
        {
            isDataReloading = true;
        }

        public void EndUpdate()
        {
            isDataReloading = false;            
            // Fetches the page now visible, since fetches requested during the update were
            // skipped.
            LoadNextDataPage();
        }
        #endregion

        #region ITreeListDataAdapter implementation

        #region Public methods
        /// <summary>
        /// Załadowanie drzewa wszystkimi węzłami głównego i podległych zbiorów.
        /// </summary>
        public void LoadAllData2()
        {
            // Does nothing once every hierarchy node has a loaded row. BeginUpdate blocks the page
            // fetches that filling the tree would otherwise trigger. One LoadAllData call then
            // brings every row with the current filter and sort.
            if (!AllLoaded())
            {
                this.BeginUpdate();                
                this.virtualDataHelper.FillTree();

                DataTable dataTable = new DataTable();
                dataProvider.LoadAllData(dataTable, 
                    dataViewer.FieldNames, activeListFilterExpression, GetSortingExpressions());
                this.virtualDataHelper.LoadData(((IListSource)dataTable).GetList());

                // Setting the counter to the hierarchy count makes AllLoaded true, so the
                // LoadNextDataPage inside EndUpdate, and later ones, skip fetching.
                loadedRowsCount = treeListHierarchy.Count;
                ((Control)treeList).Refresh();

                if (dataColumnCollection == null)
                {
                    dataColumnCollection = dataTable.Columns;
                    treeList.SynchronizeColumns();
                }

                this.EndUpdate();
            }

        }
        /// <summary>
        /// Dla kolumny pola niestandardowego wyłącza filtrowanie i wyszukiwanie przyrostowe,
        /// a jeżeli kolumna nie ma określonych pól sortowania, także sortowanie.
        /// </summary>
        /// <param name="column"></param>
        public void ConfigureCustomColumn(Optima.Common.View.WinForms.Controls.OpTreeListColumn column)
        {
            // Compares the column against the provider's custom fields and stops at the first
            // match; columns that are not custom fields are left unchanged.
            if (dataProvider != null)
            {
                foreach (string fieldName in dataProvider.CustomFields)
                {
                    if (column.FieldName == fieldName)
                    {
                        column.OptionsFilter.AllowFilter = false;
                        column.OptionsFilter.AllowAutoFilter = false;
                        column.AllowIncrementalSearch = false;

                        if (column.SortFieldNames != null && column.SortFieldNames.Length > 0)
                            break; 
                        column.OptionsColumn.AllowSort = false;
                        break;
                    }
                }
            }

        }
        #endregion

        #region Private methods

        /// <summary>
        /// Runs at construction. Custom fields without a matching column are skipped.
        /// </summary>
        private void DisableSortingForCustomFields()
        {
            if (dataProvider != null)
            {
                foreach (string fieldName in dataProvider.CustomFields)
                {
                    Optima.Common.View.WinForms.Controls.OpTreeListColumn column = (Optima.Common.View.WinForms.Controls.OpTreeListColumn)treeList.Columns.ColumnByFieldName(fieldName);
                    if (column != null)
                    {
                        column.OptionsFilter.AllowFilter = false;
                        column.OptionsFilter.AllowAutoFilter = false;
                        column.AllowIncrementalSearch = false;

                        // Sorting stays enabled when the column defines its own sort fields; the
                        // loop goes on to configure the remaining custom fields.
                        if (column.SortFieldNames != null && column.SortFieldNames.Length > 0)
                            continue;
                        column.OptionsColumn.AllowSort = false;
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Unbound user columns are resolved first, then visible bound columns read from the node's
        /// row. Hidden columns get an empty string, so no row lookup is done for them.
        /// </summary>
        private void visualOwner_VirtualTreeGetCellValue(object sender, VirtualTreeGetCellValueInfo e)
        {
            object unboundUserColumnData;
            if (treeList.TryGetUnboundUserColumnCellValue(e.Column, e.Node, out unboundUserColumnData))
            {
                e.CellData = unboundUserColumnData;
            }
            else if (e.Column.Visible)
            {
                DataRow row = DataRowFrom(e.Node);
                if (row != null)
                    e.CellData = row[e.Column.FieldName];

            }
            else
            {
                e.CellData = string.Empty;
            }

        }     

        private void visualOwner_FieldNamesChanged(object sender, global::Priteno.Common.View.WinForms.Controls.DataViewerFieldNamesChangedEventArgs e)
        {
            // Only added fields reload data, because rows already loaded were fetched with the old
            // field list. The current sort is captured before the reload.
            if (e.FieldNamesAdded)
            {
                sortingExpressions = this.treeList.SortingExpressions;
                ReloadData();
            }
        }

        private void visualOwner_FilterNode(object sender, FilterNodeEventArgs e)
        {
            // Every node is reported as handled, so the control hides nothing on its own; the
            // provider's where clause does the filtering.
            e.Handled = true;
        }

        private void visualOwner_FocusedNodeChanging(object sender, EventArgs e)
        {
            // Saves the caret position before focus moves; EditorForNodeShown uses it.
            TextEdit activeEditor = treeList.ActiveEditor as TextEdit;
            if (activeEditor != null)
            {
                editSelectionStart = activeEditor.SelectionStart;
            }
        }

        private void visualOwner_BeforeFilterNodes(object sender, CancelEventArgs e)
        {
            // Cancels the control's built-in filtering. The criteria are converted to a where
            // clause using the column data types, in the syntax the provider requires.
            e.Cancel = true;

            Optima.Common.View.WinForms.DevExFilterConverterOptions opt = new Optima.Common.View.WinForms.DevExFilterConverterOptions()
            {
                UseDataExpressionSyntax = dataProvider.RequiresDataExpressionSyntax
            };

            string newFilterString = Optima.Common.View.WinForms.DevExFilterConverter.GetWhereClauseWithFieldTypes(treeList.ActiveFilterCriteria, GetColumnFieldTypeCollection(), opt);

            // Refreshes only when the clause text changed, so applying the same filter again
            // causes no reload. The cache is cleared first because matching keys depend on the
            // filter.
            if (!object.Equals(newFilterString, activeListFilterExpression))
            {
                activeListFilterExpression = newFilterString;
                ClearQueryCache();
                treeList.RefreshDataCore(true, false);
            }
        }

        private void visualOwner_AfterFilterNodes(object sender, EventArgs e)
        {
            // Po przefiltrowaniu drzewa pobierz następny zestaw wierszy aby wypełnić cały zestaw wierszy wyświetlanych wewnątrz TreeListView.
            LoadNextDataPage();
        }

        private void visualOwner_EditorForNodeShown(object sender, EventArgs e)
        {
            // Only the filter node reopens its editor and gets the saved caret back.
            if (treeList.IsFilterNode(treeList.FocusedNode))
            {
                treeList.ShowEditor();

                if (editSelectionStart >= 0)
                {
                    TextEdit activeEditor = treeList.ActiveEditor as TextEdit;
                    if (activeEditor != null)
                    {
                        // Clearing the selection length first makes the start a plain caret rather
                        // than a selection.
                        activeEditor.SelectionLength = 0;
                        activeEditor.SelectionStart = editSelectionStart;
                    }
                }
            }
            // Reset in every case, so a saved position is used at most once.
            editSelectionStart = -1;
        }

        /// <summary>
        /// Returns the data row of a node.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private DataRow DataRowFrom(object node)
        {
            // A DataRowView is unwrapped to its underlying row.
            if (node is DataRowView)
                return (node as DataRowView).Row;

            else if (node is DataRow)
                return node as DataRow;

            return null;
        }
        /// <summary>
        /// Przeładowuje całe dorzewo.
        /// </summary>
        private void ReloadTree()
        {
            // Cleared first so keys from the previous filter or sort don't remain.
            treeListHierarchy.Clear();
            dataProvider.LoadHierarchy(treeListHierarchy, activeListFilterExpression, GetSortingExpressions());
        }

        private void visualOwner_LayoutUpdated(object sender, EventArgs e)
        {
            // Restores the horizontal scroll position, then retries a fetch that was deferred
            // earlier.
            treeList.ScrollInfo.TryRestoreHScrollPos();

            if (needsDataFetch)
                LoadNextDataPage();
        }

        private void visualOwner_NodesReloaded(object sender, EventArgs e)
        {
            LoadNextDataPage();            
        }

        /// <summary>
        /// Sprawdza czy załadowano wszystkie węzły.        
        /// </summary>
        /// <returns>True - jeżeli załadowano wszystkie węzły, false w przeciwnym wypadku.</returns>
        private bool AllLoaded()
        {
            // Based on counts alone. Example: 120 nodes loaded in pages of 50, 50 and 20 give 120,
            // so the check is true.
            return loadedRowsCount == treeListHierarchy.Count;
        }
        /// <summary>
        /// Sprawdza czy jest możliwość pobrania danych, aby uzupełnić 
        /// listę wyświetlanych wierszy w kontrolce TreeListView.
        /// </summary>
        /// <returns></returns>
        private bool IsFetchPossible()
        {
            // Fetching needs all three: no reload or update running, the control not locked, and
            // rows still missing.
            return !isDataReloading &&
                !treeList.IsLocked &&
                !AllLoaded();
        }

        /// <summary>
        /// Przeładowuje źródło danych listy.
        /// </summary>
        private void ReloadData()
        {
            // The flag wraps LoadDataSource, so events raised during the reload don't fetch pages
            // against reset counters. Resetting the columns makes the next page or GetDataColumns
            // rebuild them.
            isDataReloading = true;
            dataColumnCollection = null;
            loadedRowsCount = 0;
            treeList.LoadDataSource();
            isDataReloading = false;
        }

        /// <summary>
        /// Ładuje niezaładowane wiersze wyświetlane na liście.
        /// </summary>
        private void LoadNextDataPage()
        {
            // Scans visible nodes from the top one, collecting keys of unloaded nodes. Past
            // 2*pageSize nodes below the top, it stops once it has at least pageSize keys or has
            // found none. Example: pageSize 50 and top index 0 scan nodes 0..100 at least; at 101
            // it stops if 0 or 50+ keys were found, otherwise it continues until 50 keys are
            // collected or the visible nodes run out.
            if (IsFetchPossible())
            {
                //First check what rows are visible on the screen and just load those ones
                //Then iterate from top visible node down
                //If the row is not loaded then load it
                OpTreeListNode currentNode = dataViewer.TopVisibleNode as OpTreeListNode;
                int topVisibleNodeIndex = dataViewer.TopVisibleNodeIndex;

                int actualLayoutRows = treeList.VisibleNodesCount;
                int pageSize = treeList.PageSize == 0 ? DefaultPageSize : treeList.PageSize;

                List<object> keysToLoad = new List<object>();
                for (int i = topVisibleNodeIndex; i < actualLayoutRows; i++)
                {
                    //if we are past the visible range and have collected enough keys or none at all then break the loop
                    if (i > topVisibleNodeIndex + 2 * pageSize && ((keysToLoad.Count >= pageSize) || (keysToLoad.Count == 0)))
                        break;

                    //collect keys of nodes that are not loaded yet
                    if (currentNode.IsLoaded() == false)
                    {
                        keysToLoad.Add(currentNode.Key);
                    }

                    //then go to the next visible node
                    currentNode = currentNode.NextVisibleNode as OpTreeListNode;
                }

                // The loaded rows go to the helper, which attaches them to nodes. The counter
                // grows by the number of keys requested, and the repaint makes
                // VirtualTreeGetCellValue read the new rows.
                if (keysToLoad.Count > 0)
                {
                    DataTable dataTable = new DataTable();
                    dataProvider.LoadRows(dataTable, dataViewer.FieldNames, keysToLoad.ToArray());
                    virtualDataHelper.LoadData(((IListSource)dataTable).GetList());

                    loadedRowsCount += keysToLoad.Count;
                    ((Control)treeList).Refresh();

                    // The first page after a reset supplies the column set.
                    if (dataColumnCollection == null)
                    {
                        dataColumnCollection = dataTable.Columns;
                        treeList.SynchronizeColumns();
                    }
                }

                // The fetch succeeded, so a later LayoutUpdated does not need to retry it.
                needsDataFetch = false;
            }
            else
            {
                // Remembers the skipped fetch for the next LayoutUpdated.
                needsDataFetch = true;
            }
        }

        private void visualOwner_TopVisibleNodeIndexChanged(object sender, EventArgs e)
        {
            LoadNextDataPage();
        }

        private void visualOwner_SizeChanged(object sender, EventArgs e)
        {
            LoadNextDataPage();
        }

        private void visualOwner_AfterExpand(object sender, NodeEventArgs e)
        {
            LoadNextDataPage();
        }

        private void visualOwner_AfterCollapse(object sender, NodeEventArgs e)
        {
            LoadNextDataPage();
        }

        /// <summary>
        /// Sprawdza czy zmieniły się pola wg których posortowano drzewa. 
        /// Powstało aby przeciąć wielokrotne wywoływanie mentu odpowiedzialnego za pobieranie danych.
        /// </summary>
        /// <returns></returns>
        private bool isSortingChanged()
        {
            // Compares length first, then element by element in order, stopping at the first
            // difference. Example: ["A ASC"] against ["A DESC"] is a change. The new array is
            // stored on change, so a repeated StartSorting with the same order returns false.
            string[] sortingExpressions = treeList.SortingExpressions;
            bool result = sortingExpressions.Length != this.sortingExpressions.Length;

            if (!result)
            {
                for (int i = 0; i < sortingExpressions.Length; i++)
                {
                    result = !(this.sortingExpressions[i]).Equals(sortingExpressions[i]);
                    if (result)
                        break;
                }
            }

            if (result)
                this.sortingExpressions = sortingExpressions;
            return result;
        }
        /// <summary>
        /// Czysta pamięć podręcza query wykorzystywanego podczas pobrania typów kwerendy.
        /// </summary>
        private void ClearQueryCache()
        {
            queryCache.Clear();
        }
        /// <summary>
        /// Sprawdza czy zapytanie istnieje w pamiętniku.
        /// </summary>
        /// <param name="columnFieldName"></param>
        /// <param name="keys"></param>
        /// <returns></returns>
        private bool TryGetCachedAllMatchingKeys(string columnFieldName, ref object[] keys)
        {
            if (queryCache.ContainsKey(columnFieldName))
            {
                keys = queryCache[columnFieldName];
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Umieszcza w pamięci podręcznej wynik wykonania kwerendy.
        /// </summary>
        /// <param name="columnFieldName"></param>
        /// <param name="keys"></param>
        private void AddToQueryCache(string columnFieldName, object[] keys)
        {
            // When full, entries are removed unless their key is a prefix of the new key. Example:
            // adding "Name|abc" keeps "Name|a" and "Name|ab" and drops entries for other fields
            // and texts.
            if (queryCache.Count >= queryCacheMaxSize)
            {
                for (int i = queryCache.Count - 1; i >= 0; i--)
                {
                    string fieldName = queryCache.ElementAt(i).Key;
                    if (!columnFieldName.StartsWith(fieldName))
                    {
                        queryCache.Remove(fieldName);
                    }
                }
            }

            if (queryCache.Count >= queryCacheMaxSize)
            {
                // If the cache is still full because every entry was a prefix, the first entry in
                // enumeration order is dropped.
                queryCache.Remove(queryCache.Keys.ElementAt(0));
            }


            // Dictionary.Add throws on a duplicate key; GetMatchingKeys only adds after a cache
            // miss.
            queryCache.Add(columnFieldName, keys);
        }

        private void visualOwner_StartSorting(object sender, EventArgs e)
        {
            if (isSortingChanged()) //Wyeliminowanie wielokrotnego sortowania jeżeli nie zmieniło się sortowanie.
            {
                // The cache is cleared and the control refreshed only when the order really
                // changed, since cached keys follow the old order.
                ClearQueryCache();
                treeList.RefreshDataCore(true, false);
            }
        }

        private void visualOwner_EndSorting(object sender, EventArgs e)
        {
            // Fetches rows for the nodes visible in the new order.
            LoadNextDataPage();
        }
        /// <summary>
        /// Zwraca nazwę funkcji agregującej na podstawie podanej wartości <paramref name="aggregateExpression"/>.
        /// </summary> 
        /// <param name="aggregateExpression"></param>
        /// <returns></returns>
        [Localizable(false)]
        private string GetAggregateFunction(SummaryItemType aggregateExpression)
        {
            // Names the aggregate used in the summary expression. Custom, None and unknown types
            // give null, which makes GetSummaryValue return null.
            switch (aggregateExpression)
            {
                case SummaryItemType.Average:
                    return "AVG"; 

                case SummaryItemType.Count:
                    return "COUNT";

                case SummaryItemType.Custom:
                    return null;

                case SummaryItemType.Max:
                    return "MAX";

                case SummaryItemType.Min:
                    return "MIN";

                case SummaryItemType.None:
                    return null;

                case SummaryItemType.Sum:
                    return "SUM";

                default:
                    return null;
            }
        }
        /// <summary>
        /// Zwraca funkcję agregującą.
        /// </summary>
        /// <param name="summaryItemType"></param>
        /// <returns></returns>
        private AggregationForSummaryExpression GetAggregateFunctionAsEnum(SummaryItemType summaryItemType)
        {
            // Parallel to GetAggregateFunction; the types that have no function name map to None.
            switch (summaryItemType)
            {
                case SummaryItemType.Average:
                    return AggregationForSummaryExpression.Average;

                case SummaryItemType.Count:
                    return AggregationForSummaryExpression.Count;

                case SummaryItemType.Custom:
                    return AggregationForSummaryExpression.None;

                case SummaryItemType.Max:
                    return AggregationForSummaryExpression.Maximum;

                case SummaryItemType.Min:
                    return AggregationForSummaryExpression.Minimum;

                case SummaryItemType.None:
                    return AggregationForSummaryExpression.None;

                case SummaryItemType.Sum:
                    return AggregationForSummaryExpression.Summation;

                default:
                    return AggregationForSummaryExpression.None;
            }
        }

        /// <summary>
        /// GetMatchingKeys combines the result with the active filter.
        /// </summary>
        private string BuildStartsWithFilter(string startsWithFilterText, string fieldName)
        {
            return OpTreeListFilterExpressionHelper.StartsWithExpression(startsWithFilterText, fieldName);
        }
        /// <summary>
        /// Zwraca typy danych kolumn, wykorzystywane przy budowaniu wyrażenia filtrującego.
        /// </summary>
        /// <returns></returns>
        private System.Collections.Generic.IDictionary<string, Type> GetColumnFieldTypeCollection()
        {
            // Gives null while the columns are not yet known; the filter converter then receives
            // no type information.
            if (dataColumnCollection == null)
                return null;
            var dictionary = new Dictionary<string, Type>(dataColumnCollection.Count);
            foreach (DataColumn col in dataColumnCollection)
            {
                // The indexer overwrites an existing entry, so a repeated column name keeps the
                // last type instead of throwing.
                dictionary[col.ColumnName] = col.DataType;
            }
            return dictionary;
        }

        #endregion

        #endregion
    }
}
