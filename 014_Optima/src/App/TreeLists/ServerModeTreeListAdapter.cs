/*
 * Serves a DevExpress tree list in virtual mode from an ITreeDataProvider instead of letting the
 * control hold all rows. The hierarchy of row keys is loaded up front for the current filter and
 * sort order, and row data is loaded in pages only for nodes that become visible. The adapter
 * cancels the control's own filtering and sorting, turns them into provider expressions, and then
 * has the control reload. Summaries, incremental search and selection key sets are worked out from
 * the cached hierarchy, or by the provider when aggregates are needed. Most methods share
 * hierarchy, loadedRowCount, filterExpression and sortingExpressions, so Refresh reloads the
 * hierarchy before it reloads the data source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.DataAccess;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls.TreeLists;
using TreeListViewers;

using ISummaryCalculator = SummaryCalculation.ISummaryCalculator;
using ITreeListColumnHandler = TreeListColumns.ITreeListColumnHandler;
namespace App.TreeLists
{
	/// <summary>
	/// Exposes one state object through four interfaces, so selection, column handling, data access
	/// and summaries all read the same hierarchy and filter.
	/// </summary>
	internal class ServerModeTreeListAdapter : SelectionModel.ITreeListAdapter, Optima.Common.View.WinForms.Controls.TreeLists.ITreeListDataAdapter, ITreeListColumnHandler, ISummaryCalculator
	{
		/// <summary>
		/// Number of rows loaded per batch when the tree list's PageSize is 0; set to 50 in the
		/// static constructor.
		/// </summary>
		private static readonly int DefaultPageSize; 
		/// <summary>
		/// Cap on the number of search texts kept in searchKeysCache; set to 10 in the static
		/// constructor.
		/// </summary>
		private static readonly int MaxCachedSearches; 

		/// <summary>
		/// Maps search text to the keys whose searchKeysFieldName value starts with it, under the
		/// current filter and sort order.
		/// </summary>
		private Dictionary<string, object[]> searchKeysCache = new Dictionary<string, object[]>();
		private string searchKeysFieldName = null; 

		private ITreeDataProvider dataProvider = null; 

		private Optima.Common.View.WinForms.Controls.OpTreeList treeList = null; 

		private ITreeListViewer viewer = null; 

		private string[] sortingExpressions = new string[0]; 

		/// <summary>
		/// Holds every row key and its parent links for the active filter and sort order;
		/// LoadHierarchy refills it.
		/// </summary>
		private TreeListHierarchy hierarchy = new TreeListHierarchy(); 

		private Optima.Common.View.WinForms.Controls.TreeLists.Data.OpTreeListServerModeVirtualDataHelper dataHelper; 

		/// <summary>
		/// Set when LoadVisibleRows could not run, so that the next OnLayoutUpdated retries the
		/// load.
		/// </summary>
		private bool loadPending = false; 
		private bool isUpdating = false; 
		/// <summary>
		/// Counts rows fetched since the last reload; AllRowsLoaded compares it with
		/// hierarchy.Count to stop further fetching.
		/// </summary>
		private int loadedRowCount = 0; 

		/// <summary>
		/// Where clause built from the tree list's filter criteria in OnBeforeFilterNodes; it is
		/// passed to every provider query except GetTotalCount.
		/// </summary>
		private string filterExpression = string.Empty; 

		/// <summary>
		/// Columns of the first loaded table, cached until ReloadDataSource clears them;
		/// GetFieldTypes uses them to type filter values.
		/// </summary>
		private System.Data.DataColumnCollection dataColumns = null; 

		/// <summary>
		/// Caret position in the filter row editor, saved before a filter value change and restored
		/// after it; -1 means none is saved.
		/// </summary>
		private int filterEditorCaretPosition = -1; 

		public string ActiveFilterExpression
		{
			get { return filterExpression; }
		}

		IListDataProvider Optima.Common.View.WinForms.Controls.TreeLists.ITreeListDataAdapter.DataProvider
		{
			get { return dataProvider; }
		}

		static ServerModeTreeListAdapter()
		{
			DefaultPageSize = 50; 
			MaxCachedSearches = 10; 
		} 

		public ServerModeTreeListAdapter(Optima.Common.View.WinForms.Controls.OpTreeList treeList, ITreeDataProvider dataProvider, Optima.Common.View.WinForms.Controls.TreeLists.Data.OpTreeListServerModeVirtualDataHelper dataHelper)
		{
			this.dataHelper = dataHelper; 
			this.dataProvider = dataProvider; 
			this.treeList = treeList; 

			// Cell values are supplied on demand because the tree list holds no data of its own in
			// virtual mode.
			treeList.VirtualTreeGetCellValue += OnVirtualTreeGetCellValue; 

			// Each of these events can reveal nodes whose rows have not been fetched, so each
			// handler calls LoadVisibleRows.
			treeList.TopVisibleNodeIndexChanged += OnTopVisibleNodeIndexChanged; 
			((System.Windows.Forms.Control)treeList).SizeChanged += OnSizeChanged; 
			treeList.AfterExpand += OnAfterExpand; 
			treeList.AfterCollapse += OnAfterCollapse; 
			treeList.LayoutUpdated += OnLayoutUpdated; 
			treeList.NodesReloaded += OnNodesReloaded; 

			treeList.StartSorting += OnStartSorting; 
			treeList.EndSorting += OnEndSorting; 

			// The caret handlers are added around the filter handlers because changing a filter
			// value reloads the nodes and closes the filter row editor.
			treeList.AddBeforeFilterRowValueChangeHandler(SaveFilterEditorCaret); 
			treeList.BeforeFilterNodes += OnBeforeFilterNodes; 
			treeList.AfterFilterNodes += OnAfterFilterNodes; 
			treeList.AddAfterFilterRowValueChangeHandler(RestoreFilterEditorCaret); 
			treeList.FilterNode += OnFilterNode; 

			// The tree list itself serves as the viewer, which supplies field names and the top
			// visible node.
			viewer = treeList; 

			viewer.FieldNamesChanged += OnFieldNamesChanged; 

			// The mode is set explicitly because the adapter intercepts filtering in
			// OnBeforeFilterNodes and OnFilterNode.
			treeList.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Standard; 

			ConfigureCustomFieldColumns(); 

			// The sort order is captured before LoadHierarchy, which reads it through
			// GetSortingExpressions.
			sortingExpressions = treeList.SortingExpressions; 

			LoadHierarchy(); 
		} 

		/// <summary>
		/// Tries an unbound user column value first, then reads the node's DataRow for visible
		/// columns; hidden columns get an empty string, so no row data is needed for them.
		/// </summary>
		private void OnVirtualTreeGetCellValue(object sender, DevExpress.XtraTreeList.VirtualTreeGetCellValueInfo info) 
		{
			object value = null;
			if (treeList.TryGetUnboundUserColumnCellValue(info.Column, info.Node, out value))
			{
				info.CellData = value;
			}
			else if (info.Column.Visible)
			{ 
				System.Data.DataRow row = GetDataRow(info.Node); 
				// A node whose row has not been loaded yet has no DataRow, so CellData is left
				// unset until LoadVisibleRows fetches it.
				if (row != null)
				{
					info.CellData = row[info.Column.FieldName];
				}
			}
			else
			{
				info.CellData = string.Empty; 
			} 
		} 

		public string[] GetSortingExpressions()
		{
			return sortingExpressions; 
		} 

		public int GetTopLevelNodeCount()
		{
			return hierarchy.Count; 
		}

		public int GetNodeCount()
		{
			// Unlike the other provider calls, this one does not pass filterExpression.
			return dataProvider.GetTotalCount(string.Empty); 
		} 

		public bool HasChildren(object key)
		{
			return hierarchy.ContainsKey(key); 
		} 

		/// <summary>
		/// A null parent key yields 0 rather than a hierarchy lookup.
		/// </summary>
		public int GetChildCount(object parentKey)
		{
			if (parentKey != null)
			{
				return hierarchy.GetChildCount(parentKey); 
			}
			else
				return default; 
		} 

		public System.Collections.IList GetChildNodes(object parentKey)
		{
			return hierarchy.GetChildKeys(parentKey); 
		} 

		public System.Collections.IList GetAncestors(object parentKey)
		{
			return hierarchy.GetAllDescendantKeys(parentKey); 
		} 

		public object[] GetCurrentAndDescendantKeys(object parentKey)
		{
			return hierarchy.GetCurrentAndDescendantKeys(parentKey); 
		} 

		public System.Collections.IList GetDescendants(object key)
		{
			return hierarchy.GetAllAncestorKeys(key); 
		} 

		/// <summary>
		/// Resolves the key through the provider from the item's DataRow; items that are neither
		/// DataRowView nor DataRow give null.
		/// </summary>
		public object GetNodeKey(object item)
		{
			System.Data.DataRow row = GetDataRow(item); 
			if (row != null)
			{
				return dataProvider.GetRowKey(row); 
			}
			else
				return null; 
		} 

		/// <summary>
		/// Fetches the column schema lazily for the current field names, then asks the tree list to
		/// align its columns with it.
		/// </summary>
		public System.Data.DataColumnCollection GetDataColumns()
		{
			if (dataColumns == null)
			{
				dataColumns = dataProvider.GetDataColumnCollection(viewer.FieldNames); 

				treeList.SynchronizeColumns(); 
			} 

			return dataColumns; 
		} 

		public System.Data.DataRow GetRowByKey(object key)
		{
			return dataProvider.GetRowByKey(key, viewer.FieldNames); 
		} 

		public TreeListNode FindNode(object key)
		{
			return dataHelper.GetNodeByKey(key); 
		} 

		/// <summary>
		/// Returns, in hierarchy order, every key that is not in selectedKeys; for example, with
		/// keys 1 to 5 and 2 and 4 selected, the result is 1, 3, 5.
		/// </summary>
		public object[] InvertedKeys(IList<object> selectedKeys)
		{
			List<object> result = new List<object>(); 
			for (int i = 0; i < hierarchy.Count; i++)
			{
				object key = hierarchy[i]; 
				if (!selectedKeys.Contains(key))
				{ 
					result.Add(key); 
				} 
			} 

			return result.ToArray(); 
		} 

		/// <summary>
		/// Walks the tree depth first from the root's children, so the result follows tree order
		/// rather than the order of keys.
		/// </summary>
		public object[] ExpandKeys(IList<object> keys, bool inverted)
		{
			List<object> result = new List<object>(); 
			if (hierarchy.Count > 0)
			{ 
				CollectKeys(keys, inverted, hierarchy.GetChildKeys(NodeData.RootValue), ref result); 
			} 

			return result.ToArray(); 
		} 

		/// <summary>
		/// With inverted false, this collects the listed keys; with inverted true, it collects the
		/// unlisted ones. It descends into every child either way, so a listed key below an
		/// unlisted parent is still found.
		/// </summary>
		private void CollectKeys(IList<object> keys, bool inverted, IList childKeys, ref List<object> result)
		{
			if (childKeys != null && childKeys.Count > 0)
			{ 
				for (int i = 0; i < childKeys.Count; i++)
				{
					object childKey = childKeys[i]; 
					if (keys.Contains(childKey))
					{ 
						if (!inverted)
						{
							result.Add(childKey); 
						} 
					}
					else
					{
						if (inverted)
						{
							result.Add(childKey); 
						} 
					} 

					CollectKeys(keys, inverted, hierarchy.GetChildKeys(childKey), ref result); 
				} 
			} 
		} 

		/// <summary>
		/// Order matters: the sort order is read first, the stale search results are dropped, the
		/// hierarchy is rebuilt, and only then are the rows reloaded, because the reload relies on
		/// hierarchy.Count.
		/// </summary>
		public void Refresh()
		{
			sortingExpressions = treeList.SortingExpressions; 

			ClearSearchCache(); 
			LoadHierarchy(); 
			ReloadDataSource(); 
		} 

		/// <summary>
		/// Count is worked out locally from the hierarchy where possible; other aggregates are sent
		/// to the provider as a SummaryExpression restricted by filterExpression and, where needed,
		/// by a key list. Providers without ITreeSummaryProvider, and the Custom or None types,
		/// give null.
		/// </summary>
		public object GetSummaryValue(TreeListNodes nodes, string fieldName, DevExpress.XtraTreeList.SummaryItemType summaryType, Optima.Common.View.WinForms.Controls.TreeLists.TreeListSummaryMode summaryMode)
		{
			if (dataProvider is ITreeSummaryProvider)
			{
				ITreeSummaryProvider summaryProvider = dataProvider as ITreeSummaryProvider; 
				Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListNode parentNode = nodes.ParentNode as Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListNode; 

				// A collection without a parent node gets -1 as its parent key; the branches below
				// test the key against NodeData.RootValue to take the whole-tree shortcuts.
				object parentKey = parentNode == null ? -1 : parentNode.Key; 

				string functionName = GetAggregateFunctionName(summaryType); 
				if (!string.IsNullOrEmpty(functionName))
				{
					SummaryExpression expression = new SummaryExpression(functionName + "(" + fieldName + ")", new[] { fieldName }); 
					expression.OriginalAggregateFunction = GetAggregation(summaryType); 

					if (treeList.SummariesForSelectedNodes)
					{
						object[] selectedKeys = treeList.SelectedItems; 

						object[] keys = null; 
						if (selectedKeys.Length > 0)
						{ 
							// For the whole tree, the selection itself is the key set. In inverted
							// mode the provider is told to exclude the keys, and Count is total
							// minus selected: for example, 100 rows with 3 marked in inverted mode
							// gives 97.
							if (object.Equals(parentKey, NodeData.RootValue) && summaryMode == Optima.Common.View.WinForms.Controls.TreeLists.TreeListSummaryMode.AllNodes)
							{ 
								if (summaryType == DevExpress.XtraTreeList.SummaryItemType.Count)
								{
									if (treeList.InvertedSelectionMode)
									{ 
										return hierarchy.Count - selectedKeys.Length; 
									}
									else
									{ 
										return selectedKeys.Length; 
									} 
								}
								else
								{
									return summaryProvider.GetSummary(expression, filterExpression, selectedKeys, !treeList.InvertedSelectionMode); 
								} 
							}

							// Below the root, or in the other modes, the candidate keys of the
							// branch are narrowed by the selection: keys not in it are kept in
							// inverted mode, and keys in it otherwise.
							List<object> candidateKeys = null;
							if (summaryMode == Optima.Common.View.WinForms.Controls.TreeLists.TreeListSummaryMode.AllNodes)
							{
								candidateKeys = hierarchy.GetAllDescendantKeys(parentKey); 
							}
							else if (summaryMode == Optima.Common.View.WinForms.Controls.TreeLists.TreeListSummaryMode.BranchOnly)
							{
								candidateKeys = new List<object>(Optima.Common.Helpers.CollectionExtensions.ToArray<object>(hierarchy.GetChildKeys(parentKey))); 
							}
							else
							{
								candidateKeys = new List<object>((object[])hierarchy.GetLeafKeys(parentKey)); 
							}

							if (treeList.InvertedSelectionMode)
							{
								keys = candidateKeys.Except(selectedKeys).ToArray(); 
							}
							else
							{
								keys = candidateKeys.Intersect(selectedKeys).ToArray(); 
							} 
						}
						else if (treeList.InvertedSelectionMode)
						{
							if (summaryMode == Optima.Common.View.WinForms.Controls.TreeLists.TreeListSummaryMode.AllNodes)
							{
								keys = hierarchy.GetAllDescendantKeys(parentKey).ToArray(); 
							}
							else if (summaryMode == Optima.Common.View.WinForms.Controls.TreeLists.TreeListSummaryMode.BranchOnly)
							{
								keys = Optima.Common.Helpers.CollectionExtensions.ToArray<object>(hierarchy.GetChildKeys(parentKey)); 
							}
							else
							{
								keys = ((object[])hierarchy.GetLeafKeys(parentKey)).ToArray(); 
							} 
						} 

						if (keys != null && keys.Length > 0)
						{ 
							if (summaryType == DevExpress.XtraTreeList.SummaryItemType.Count)
							{ 
								return keys.Length; 
							}
							else
							{ 
								return summaryProvider.GetSummary(expression, filterExpression, keys, true); 
							} 
						}
						else
						{ 
							// An empty selection yields 0 for Count, Sum and Average, and null for
							// other types.
							return GetEmptySummaryValue(summaryType); 
						} 
					}
					else
					{ 
						// Without selection-based summaries, Count comes straight from the
						// hierarchy with no provider query.
						if (summaryType == DevExpress.XtraTreeList.SummaryItemType.Count)
						{
							if (summaryMode == Optima.Common.View.WinForms.Controls.TreeLists.TreeListSummaryMode.AllNodes)
							{
								if (object.Equals(parentKey, NodeData.RootValue))
								{ 
									return hierarchy.Count; 
								}
								else
								{ 
									return hierarchy.GetAllDescendantCount(parentKey); 
								} 
							}
							else if (summaryMode == Optima.Common.View.WinForms.Controls.TreeLists.TreeListSummaryMode.LeafOnly)
							{ 
								return hierarchy.GetLeafKeysCount(parentKey); 
							}
							else
							{ 
								return hierarchy.GetChildCount(parentKey); 
							} 
						}

						if (summaryMode == Optima.Common.View.WinForms.Controls.TreeLists.TreeListSummaryMode.AllNodes)
						{
							if (object.Equals(parentKey, NodeData.RootValue))
							{ 
								return summaryProvider.GetSummary(expression, filterExpression); 
							}
							else
							{
								return summaryProvider.GetSummary(expression, filterExpression, hierarchy.GetAllDescendantKeys(parentKey).ToArray(), true); 
							} 
						}
						else if (summaryMode == Optima.Common.View.WinForms.Controls.TreeLists.TreeListSummaryMode.LeafOnly)
						{ 
							return summaryProvider.GetSummary(expression, filterExpression, (object[])hierarchy.GetLeafKeys(parentKey), true); 
						}
						else
						{ 
							// In branch mode the provider receives the parent key itself rather
							// than a key list.
							return summaryProvider.GetSummary(expression, filterExpression, parentKey); 
						} 
					} 
				} 
			} 

			return null; 
		} 

		private object GetEmptySummaryValue(DevExpress.XtraTreeList.SummaryItemType summaryType)
		{
			return summaryType.In<DevExpress.XtraTreeList.SummaryItemType>(DevExpress.XtraTreeList.SummaryItemType.Count, 
			DevExpress.XtraTreeList.SummaryItemType.Sum, DevExpress.XtraTreeList.SummaryItemType.Average) ? (object)0 : null; 
		} 

		/// <summary>
		/// Returns the keys whose fieldName value starts with searchText under the active filter,
		/// in the current sort order. Repeated texts come from the cache, and a missing provider
		/// gives an empty array.
		/// </summary>
		public object[] GetKeysForRange(string fieldName, string searchText)
		{
			object[] keys = new object[0]; 

			// The cached keys are those of one field; a search in another field starts a new cache.
			if (fieldName != searchKeysFieldName)
			{
				ClearSearchCache(); 
				searchKeysFieldName = fieldName; 
			} 

			if (TryGetCachedKeys(searchText, ref keys))
			{
				return keys; 
			} 

			if (dataProvider != null)
			{
				IList<object> matchingKeys = dataProvider.GetAllMatchingKeys(OpTreeListFilterExpressionHelper.ConcatFilters(filterExpression, GetStartsWithExpression(fieldName, searchText)), GetSortingExpressions()); 
				keys = matchingKeys.ToArray(); 

				CacheKeys(searchText, keys); 
			} 

			return keys; 
		} 

		/// <summary>
		/// Delegates to the hierarchy to move from key to the next or previous match in keys; a
		/// null key or key list yields null.
		/// </summary>
		public object ResolveNode(object key, object[] keys, bool forward, bool includeCurrent, bool wrap)
		{
			if (key != null && keys != null)
			{
				return hierarchy.FindKey(key, keys, forward, includeCurrent, wrap); 
			}
			else
				return null; 
		} 

		/// <summary>
		/// While isUpdating is set, LoadVisibleRows only marks the load as pending.
		/// </summary>
		public void BeginUpdate()
		{
			isUpdating = true; 
		} 

		/// <summary>
		/// Clears the flag and then loads the rows that became visible during the update.
		/// </summary>
		public void EndUpdate()
		{
			isUpdating = false; 
			LoadVisibleRows(); 
		} 

		/// <summary>
		/// Fetches every row in one query so navigation and search can reach any node. Afterwards
		/// loadedRowCount equals hierarchy.Count, which stops further paged loads; if all rows are
		/// already loaded, nothing is done.
		/// </summary>
		public void RebuildIndex()
		{
			if (!AllRowsLoaded())
			{
				BeginUpdate(); 

				// The update flag keeps the events raised while the tree is filled and the data
				// loaded from starting paged loads.
				dataHelper.FillTree(); 

				System.Data.DataTable table = new System.Data.DataTable(); 
				dataProvider.LoadAllData(table, viewer.FieldNames, filterExpression, GetSortingExpressions()); 
				dataHelper.LoadData(((IListSource)table).GetList()); 

				loadedRowCount = hierarchy.Count; 

				((System.Windows.Forms.Control)treeList).Refresh(); 

				if (dataColumns == null)
				{
					dataColumns = table.Columns; 
					treeList.SynchronizeColumns(); 
				} 

				EndUpdate(); 
			} 
		} 

		/// <summary>
		/// Custom provider fields cannot be filtered or searched, and they can be sorted only when
		/// the column names SortFieldNames to sort by; only the first matching field is applied.
		/// </summary>
		public void HandleColumn(Optima.Common.View.WinForms.Controls.OpTreeListColumn column)
		{
			if (dataProvider != null)
			{
				foreach (string customField in dataProvider.CustomFields)
				{
					if (column.FieldName == customField)
					{
						column.OptionsFilter.AllowFilter = false; 
						column.OptionsFilter.AllowAutoFilter = false; 
						column.OptionsColumn.AllowIncrementalSearch = false; 

						if (column.SortFieldNames == null || column.SortFieldNames.Length == 0)
						{
							column.OptionsColumn.AllowSort = false; 
						} 
						break; 
					} 
				} 
			} 
		} 

		/// <summary>
		/// Applies the same restrictions as HandleColumn to the columns already on the tree list
		/// when the adapter is built.
		/// </summary>
		private void ConfigureCustomFieldColumns()
		{
			if (dataProvider != null)
			{
				foreach (string customField in dataProvider.CustomFields)
				{
					Optima.Common.View.WinForms.Controls.OpTreeListColumn column = (Optima.Common.View.WinForms.Controls.OpTreeListColumn)treeList.Columns.ColumnByFieldName(customField); 
					if (column != null)
					{ 
						column.OptionsFilter.AllowFilter = false; 
						column.OptionsFilter.AllowAutoFilter = false; 
						column.OptionsColumn.AllowIncrementalSearch = false; 

						if (column.SortFieldNames == null || column.SortFieldNames.Length == 0)
						{
							column.OptionsColumn.AllowSort = false; 
						} 
					} 
				} 
			} 
		} 

		/// <summary>
		/// Only added field names need a reload, since the loaded rows lack their values; removed
		/// fields keep the current data.
		/// </summary>
		private void OnFieldNamesChanged(object sender, global::Priteno.Common.View.WinForms.Controls.DataViewerFieldNamesChangedEventArgs e)
		{
			if (e.FieldNamesAdded)
			{ 
				sortingExpressions = treeList.SortingExpressions; 

				ReloadDataSource(); 
			} 
		} 

		System.Data.DataRow GetDataRow(object item)
		{
			if (item is System.Data.DataRowView)
			{
				return (item as System.Data.DataRowView).Row; 
			}
			else if (item is System.Data.DataRow)
			{
				return (item as System.Data.DataRow); 
			}
			else
				return null; 
		} 

		/// <summary>
		/// The hierarchy is cleared first because the provider fills the existing instance.
		/// </summary>
		void LoadHierarchy()
		{
			hierarchy.Clear(); 
			dataProvider.LoadHierarchy(hierarchy, filterExpression, GetSortingExpressions()); 
		} 

		/// <summary>
		/// Marking every node handled keeps the control from filtering rows itself; filtering is
		/// done by the provider through filterExpression.
		/// </summary>
		private void OnFilterNode(object sender, DevExpress.XtraTreeList.FilterNodeEventArgs e)
		{
			e.Handled = true; 
		} 

		private void OnLayoutUpdated(object sender, EventArgs e)
		{
			// The horizontal scroll position is restored on every layout update, before any
			// pending row load runs.
			treeList.ScrollInfo.TryRestoreHScrollPos(); 

			if (loadPending)
			{
				LoadVisibleRows(); 
			} 
		} 

		private void OnNodesReloaded(object sender, EventArgs e)
		{
			LoadVisibleRows(); 
		} 

		/// <summary>
		/// Collects keys of visible nodes from the top visible node downward, fetches their rows in
		/// one provider call and hands them to dataHelper. If loading is blocked, it sets
		/// loadPending instead.
		/// </summary>
		void LoadVisibleRows()
		{
			if (CanLoadRows())
			{
				Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListNode node = viewer.TopVisibleNode as Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListNode; 

				int topIndex = viewer.TopVisibleNodeIndex; 
				int visibleCount = treeList.VisibleNodesCount; 

				// A PageSize of 0 means no page size is set, so DefaultPageSize is used.
				int pageSize = treeList.PageSize == 0 ? 
				DefaultPageSize : treeList.PageSize; 

				List<object> keysToLoad = new List<object>(); 

				for (int i = topIndex; i < visibleCount; i++)
				{
					// Scanning stops beyond twice the page size past the top, once a full page is
					// collected or nothing was found. For example, with a page of 50 and a top
					// index of 10, the scan ends after index 110 if it has 0 or at least 50 keys;
					// otherwise it continues until it has 50.
					if (i > topIndex + 2 * pageSize &&
					(keysToLoad.Count >= pageSize || keysToLoad.Count == 0))
					{
						break; 
					} 

					// Nodes whose GetPendingChange returns true are not added to the fetch.
					if (!node.GetPendingChange())
					{
						keysToLoad.Add(node.Key); 
					} 

					node = node.NextVisibleNode as Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListNode; 
				} 

				if (keysToLoad.Count > 0)
				{
					System.Data.DataTable table = new System.Data.DataTable(); 
					dataProvider.LoadRows(table, viewer.FieldNames, keysToLoad.ToArray()); 
					dataHelper.LoadData(((IListSource)table).GetList()); 

					// The count grows by the number of keys requested, and AllRowsLoaded compares
					// it with hierarchy.Count.
					loadedRowCount += keysToLoad.Count; 

					((System.Windows.Forms.Control)treeList).Refresh(); 

					// The first loaded table provides the column schema when none is cached, so
					// filter conversion knows the field types.
					if (dataColumns == null)
					{
						dataColumns = table.Columns; 
						treeList.SynchronizeColumns(); 
					} 
				} 

				loadPending = false; 
			} 
			else
			{
				loadPending = true; 
			} 
		} 

		/// <summary>
		/// Loading waits while an update is in progress or the tree list is locked, and stops once
		/// every row has been counted as loaded.
		/// </summary>
		bool CanLoadRows()
		{
			return !isUpdating && !treeList.IsLocked && !AllRowsLoaded(); 
		} 

		bool AllRowsLoaded()
		{
			return loadedRowCount == hierarchy.Count; 
		} 

		/// <summary>
		/// Forgets the column schema and the loaded count, then reloads the tree list with
		/// isUpdating set so that no paged load runs during the reload.
		/// </summary>
		private void ReloadDataSource()
		{
			isUpdating = true; 
			dataColumns = null; 
			loadedRowCount = 0; 

			treeList.LoadDataSource(); 

			isUpdating = false; 
		} 

		/// <summary>
		/// Cancels the control's filtering and converts its criteria into a where clause with field
		/// types. The tree reloads only when the clause differs, and the cached search keys are
		/// dropped because they were found under the old filter.
		/// </summary>
		private void OnBeforeFilterNodes(object sender, CancelEventArgs e)
		{
			e.Cancel = true; 

			Optima.Common.View.WinForms.DevExFilterConverterOptions options = new Optima.Common.View.WinForms.DevExFilterConverterOptions() { UseDataExpressionSyntax = dataProvider.RequiresDataExpressionSyntax }; 
			string whereClause = Optima.Common.View.WinForms.DevExFilterConverter.GetWhereClauseWithFieldTypes(treeList.ActiveFilterCriteria, GetFieldTypes(), options); 

			if (!object.Equals(whereClause, filterExpression))
			{
				filterExpression = whereClause; 
				ClearSearchCache(); 

				treeList.RefreshDataCore(true, false); 
			} 
		} 

		/// <summary>
		/// Saves the caret of the filter row editor before its value change makes the tree reload.
		/// </summary>
		private void SaveFilterEditorCaret(object sender, System.EventArgs e)
		{
			DevExpress.XtraEditors.TextEdit editor = treeList.ActiveEditor as DevExpress.XtraEditors.TextEdit; 
			if (editor != null)
			{
				filterEditorCaretPosition = editor.SelectionStart; 
			} 
		} 

		private void OnAfterFilterNodes(object sender, EventArgs e)
		{
			LoadVisibleRows(); 
		} 

		/// <summary>
		/// If the filter row is still focused, reopens its editor and puts the caret back without a
		/// selection. The saved position is then reset whether or not it was used.
		/// </summary>
		private void RestoreFilterEditorCaret(object sender, EventArgs e)
		{
			if (treeList.IsFilterNode(treeList.FocusedNode))
			{
				treeList.ShowEditor(); 

				if (filterEditorCaretPosition >= 0)
				{
					DevExpress.XtraEditors.TextEdit editor = treeList.ActiveEditor as DevExpress.XtraEditors.TextEdit; 

					if (editor != null)
					{
						editor.SelectionLength = 0; 
						editor.SelectionStart = filterEditorCaretPosition; 
					} 
				} 
			} 

			filterEditorCaretPosition = -1; 
		} 

		private void ClearSearchCache()
		{
			searchKeysCache.Clear(); 
		} 

		/// <summary>
		/// The cache is keyed by search text alone, so it must be cleared whenever the filter, the
		/// sort order or the searched field changes; ClearSearchCache is called on each path.
		/// </summary>
		private bool TryGetCachedKeys(string searchText, ref object[] keys)
		{
			if (searchKeysCache.ContainsKey(searchText))
			{
				keys = searchKeysCache[searchText]; 
				return true; 
			}
			else
				return false; 
		} 

		/// <summary>
		/// When the cache is full, entries whose text is not a prefix of the new search text are
		/// removed, walking from the last entry. For example, entries "a" and "ab" survive a search
		/// for "abc". If the cache is still full, the first key in enumeration order is removed.
		/// </summary>
		private void CacheKeys(string searchText, object[] keys)
		{
			if (searchKeysCache.Count >= MaxCachedSearches)
			{
				for (int i = searchKeysCache.Count - 1; i >= 0; i--)
				{
					string cachedText = searchKeysCache.ElementAt(i).Key; 
					if (!searchText.StartsWith(cachedText))
					{ 
						searchKeysCache.Remove(cachedText); 
					} 
				} 
			} 

			if (searchKeysCache.Count >= MaxCachedSearches)
			{ 
				searchKeysCache.Remove(searchKeysCache.Keys.ElementAt(0)); 
			} 

			searchKeysCache.Add(searchText, keys); 
		} 

		/// <summary>
		/// The tree is refreshed only when the sort order really changed, and the search cache is
		/// cleared because cached keys follow the old order.
		/// </summary>
		private void OnStartSorting(object sender, EventArgs e)
		{
			if (UpdateSortingExpressions())
			{
				ClearSearchCache(); 

				treeList.RefreshDataCore(true, false); 
			} 
		} 

		/// <summary>
		/// Compares the tree list's current sort expressions with the stored ones by length and
		/// then element by element, and stores the current ones when they differ.
		/// </summary>
		bool UpdateSortingExpressions()
		{
			string[] currentExpressions = treeList.SortingExpressions; 
			bool changed = currentExpressions.Length != sortingExpressions.Length; 
			if (!changed)
			{
				for (int i = 0; i < currentExpressions.Length; i++)
				{ 
					changed = !sortingExpressions[i].Equals(currentExpressions[i]); 
					if (changed)
					{
						break; 
					}
				} 
			} 

			if (changed)
			{ 
				sortingExpressions = currentExpressions; 
			} 

			return changed; 
		} 

		private void OnEndSorting(object sender, EventArgs e)
		{
			LoadVisibleRows(); 
		} 

		/// <summary>
		/// The function names are SQL-style aggregate keywords, not display text.
		/// </summary>
		[System.ComponentModel.Localizable(false)]
		string GetAggregateFunctionName(DevExpress.XtraTreeList.SummaryItemType summaryType)
		{
			switch (summaryType)
			{
				case DevExpress.XtraTreeList.SummaryItemType.Average:
					return "AVG";
				case DevExpress.XtraTreeList.SummaryItemType.Count:
					return "COUNT";
				case DevExpress.XtraTreeList.SummaryItemType.Custom:
					return null;
				case DevExpress.XtraTreeList.SummaryItemType.Max:
					return "MAX";
				case DevExpress.XtraTreeList.SummaryItemType.Min:
					return "MIN";
				case DevExpress.XtraTreeList.SummaryItemType.None:
					return null;
				case DevExpress.XtraTreeList.SummaryItemType.Sum:
					return "SUM";
			} 

			return null; 
		} 

		/// <summary>
		/// Custom, None and unknown types map to Default; GetSummaryValue does not reach this
		/// method for them, because their function name is null.
		/// </summary>
		Optima.Common.DataAccess.AggregationForSummaryExpression GetAggregation(DevExpress.XtraTreeList.SummaryItemType summaryType)
		{
			switch (summaryType)
			{
				case DevExpress.XtraTreeList.SummaryItemType.Average:
					return Optima.Common.DataAccess.AggregationForSummaryExpression.Average;
				case DevExpress.XtraTreeList.SummaryItemType.Count:
					return Optima.Common.DataAccess.AggregationForSummaryExpression.Count;
				case DevExpress.XtraTreeList.SummaryItemType.Custom:
					return Optima.Common.DataAccess.AggregationForSummaryExpression.Default;
				case DevExpress.XtraTreeList.SummaryItemType.Max:
					return Optima.Common.DataAccess.AggregationForSummaryExpression.Max;
				case DevExpress.XtraTreeList.SummaryItemType.Min:
					return Optima.Common.DataAccess.AggregationForSummaryExpression.Min;
				case DevExpress.XtraTreeList.SummaryItemType.None:
					return Optima.Common.DataAccess.AggregationForSummaryExpression.Default;
				case DevExpress.XtraTreeList.SummaryItemType.Sum:
					return Optima.Common.DataAccess.AggregationForSummaryExpression.Sum;
			} 

			return Optima.Common.DataAccess.AggregationForSummaryExpression.Default; 
		} 

		string GetStartsWithExpression(string fieldName, string searchText)
		{
			return OpTreeListFilterExpressionHelper.StartsWithExpression(fieldName, searchText); 
		} 

		/// <summary>
		/// Returns null until a table has been loaded, so the first filter conversion may run
		/// without field types.
		/// </summary>
		private System.Collections.Generic.IDictionary<string, Type> GetFieldTypes()
		{
			if (dataColumns == null)
				return null; 

			Dictionary<string, Type> fieldTypes = new Dictionary<string, Type>(dataColumns.Count); 
			foreach (System.Data.DataColumn column in dataColumns)
			{
				fieldTypes[column.ColumnName] = column.DataType; 
			} 

			return fieldTypes; 
		} 

		private void OnAfterExpand(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
		{
			LoadVisibleRows(); 
		} 

		private void OnAfterCollapse(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
		{
			LoadVisibleRows(); 
		} 

		private void OnSizeChanged(object sender, EventArgs e)
		{
			LoadVisibleRows(); 
		} 

		private void OnTopVisibleNodeIndexChanged(object sender, EventArgs e)
		{
			LoadVisibleRows(); 
		} 
	} 
} 
