/*
 * Builds an in-memory parent/child index of row keys and the list provider that fills it from SQL.
 * TreeDataProviderBase.LoadHierarchy reads the key and parent-key columns and maps null, DBNull or
 * -1 parents to NodeData.RootValue. It feeds each pair to TreeListHierarchy between BeginLoading
 * and EndLoading, and only EndLoading turns the buffered pairs into nodes, placing rows whose
 * parent wasn't loaded under the root. The query methods then walk that index breadth-first for
 * descendants and leaves, upward for ancestors, or in preorder, forward or backward, in FindKey,
 * which can wrap around. A failed hierarchy query is retried once if OnCustomizedQueryException
 * reports it handled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;
namespace Optima.Common.DataAccess
{
	/// <summary>
	/// Node entry of TreeListHierarchy. Because it is a struct, reading it from the dictionary
	/// gives a copy, so a changed ParentId must be written back. Children is a shared list
	/// reference, so adding to it through a copy changes the stored node.
	/// </summary>
	public struct NodeData
    {
        /// <summary>
        /// Key of the synthetic root node, set to a boxed int -1 by the static constructor. A
        /// parent key equal to it marks a top-level node.
        /// </summary>
        public static readonly object RootValue;
        /// <summary>
        /// Parent key, or RootValue for top-level nodes. It stays null on a node created as a
        /// parent until EndLoading reaches that node's own pair.
        /// </summary>
        public object ParentId; 
        /// <summary>
        /// Child keys in the order EndLoading attached them.
        /// </summary>
        public List<object> Children;
    
        static NodeData()
        {
            RootValue = -1;
        }
    }
    
    public class TreeListHierarchy
    {
        /// <summary>
        /// Built nodes by key, including the root entry stored under NodeData.RootValue.
        /// </summary>
        private Dictionary<object, NodeData> hierarchy;
        /// <summary>
        /// Child-to-parent pairs buffered by Add until EndLoading. Dictionary.Add makes a duplicate
        /// child key throw ArgumentException.
        /// </summary>
        private Dictionary<object, object> loader;
    
        public TreeListHierarchy()
        {
            hierarchy = new Dictionary<object, NodeData>();
            loader = new Dictionary<object, object>();    
        }
    
        /// <summary>
        /// Number of nodes excluding the root entry, and 0 before the first EndLoading.
        /// </summary>
        public int Count
        {
            get { return hierarchy.Count == 0 ? 0 : hierarchy.Count - 1; }
        }
    
        public object this[int index]
        {
            // The index is shifted by one, matching Count, which leaves out one entry for the
            // root. Positions follow the dictionary's enumeration order.
            get { return hierarchy.ElementAt(index + 1).Key; }
        }

        /// <summary>
        /// Clears only the buffered pairs. Nodes from an earlier load stay unless Clear is called.
        /// </summary>
        public void BeginLoading()
        {
            loader.Clear();
        }
    
        /// <summary>
        /// Builds nodes from the buffered pairs in one pass. A parent can come before or after its
        /// child, so each branch either updates an existing node or creates it. Example: pairs
        /// A-&gt;root, B-&gt;A and C-&gt;X, with X not loaded, give root children [A, C], A
        /// children [B], and C parented to the root.
        /// </summary>
        public void EndLoading()
        {
            // A fresh root replaces any earlier root entry, so the top-level children are rebuilt
            // on each load.
            NodeData rootNode = new NodeData() { Children = new List<object>() };
            hierarchy[NodeData.RootValue] = rootNode;
    
            foreach (KeyValuePair<object, object> keyPair in loader)
            {
                object parentKey = keyPair.Value;
                object childKey = keyPair.Key;
                if (object.Equals(parentKey, NodeData.RootValue))
                {
                    rootNode.Children.Add(childKey);
                    // An existing node keeps its Children, which may already hold children
                    // attached earlier in this loop. Only ParentId is replaced, then written back
                    // because NodeData is a struct.
                    if (hierarchy.ContainsKey(childKey))
                    {
                        NodeData node = hierarchy[childKey];
                        node.ParentId = parentKey;
                        hierarchy[childKey] = node;
                    }
                    else
                    {
                        hierarchy[childKey] = new NodeData() { ParentId = NodeData.RootValue, Children = new List<object>() };
                    }
                }
                else if (loader.ContainsKey(parentKey))
                {
                    // The parent is itself a loaded key. If its own pair hasn't been processed
                    // yet, it is created here without a ParentId, which is set when that pair
                    // comes up.
                    NodeData parentNode;
                    if (hierarchy.ContainsKey(parentKey))
                        parentNode = hierarchy[parentKey];
                    else
                    {
                        parentNode = new NodeData() { Children = new List<object>() };
                        hierarchy[parentKey] = parentNode;
                    }
    
                    // Children is a reference, so this adds to the list stored in the dictionary
                    // even though parentNode is a copy.
                    parentNode.Children.Add(childKey);
                    if (hierarchy.ContainsKey(childKey))
                    {
                        NodeData node = hierarchy[childKey];
                        node.ParentId = parentKey;
                        hierarchy[childKey] = node;
                    }
                    else
                    {
                        hierarchy[childKey] = new NodeData() { ParentId = parentKey, Children = new List<object>() };
                    }
                }
                else
                {
                    // The parent key isn't among the loaded rows, so the row is placed at the top
                    // level rather than dropped.
                    rootNode.Children.Add(childKey);
                    if (hierarchy.ContainsKey(childKey))
                    {
                        NodeData node = hierarchy[childKey];
                        node.ParentId = NodeData.RootValue;
                        hierarchy[childKey] = node;
                    }
                    else
                    {
                        hierarchy[childKey] = new NodeData() { ParentId = NodeData.RootValue, Children = new List<object>() };
                    }
                }
            }
            // Emptying the buffer means these pairs are never applied twice.
            loader.Clear();
        }
    
        /// <summary>
        /// Only buffers the pair; the query methods see nothing until EndLoading.
        /// </summary>
        public void Add(object key, object parentKey)
        {
            loader.Add(key, parentKey);
        }
    
        public bool ContainsKey(object key)
        {
            return this.hierarchy.ContainsKey(key);
        }
    
        /// <summary>
        /// Removes all nodes, the root included, but leaves buffered pairs.
        /// </summary>
        public void Clear()
        {
            this.hierarchy.Clear();
        }
        
        /// <summary>
        /// Returns 0 for an unknown key or a node without children.
        /// </summary>
        public int GetChildCount(object key)
        {
            NodeData node;
            return (this.hierarchy.TryGetValue(key, out node) && node.Children != null) ?
                node.Children.Count : 0;
        }
        
        /// <summary>
        /// Counts direct children plus, recursively, each of theirs, without the key itself.
        /// Example: root with child A, whose children are B and C, gives 2 for A and 1 + 2 = 3 for
        /// the root.
        /// </summary>
        public int GetAllDescendantCount(object key)
        {
            int count = 0;
            NodeData node;
            if (this.hierarchy.TryGetValue(key, out node) && !IsLeafNode(node))
            {
                count += node.Children.Count;
                count += node.Children.Sum(childKey => GetAllDescendantCount(childKey));
            }
            return count;
        }
        
        /// <summary>
        /// Walks breadth-first, reading helper by index as a queue while it grows, so the result
        /// lists descendants level by level without the key itself. The result is empty for an
        /// unknown key or a leaf.
        /// </summary>
        public List<object> GetAllDescendantKeys(object key)
        {
            List<object> result = new List<object>();
            List<object> helper = new List<object>();
            NodeData node;
            if (this.hierarchy.TryGetValue(key, out node) && !IsLeafNode(node))
            {
                int i = 0;
                helper.AddRange(node.Children);
                result.AddRange(node.Children);
                for (; i < helper.Count; i++)
                {
                    object childKey = helper[i];
                    // The indexer needs no check, since EndLoading creates an entry for every
                    // child key.
                    node = hierarchy[childKey];
                    if (node.Children != null)
                    {
                        result.AddRange(node.Children);
                        helper.AddRange(node.Children);
                    }
                }
            }
            return result;
        }
        
        /// <summary>
        /// Same breadth-first walk as GetAllDescendantKeys, but the key comes first, and it is
        /// included even when it isn't in the hierarchy.
        /// </summary>
        public object[] GetCurrentAndDescendantKeys(object key)
        {
            List<object> result = new List<object>();
            List<object> helper = new List<object>();
            result.Add(key);
            NodeData node;
            if (this.hierarchy.TryGetValue(key, out node) && !IsLeafNode(node))
            {
                int i = 0;
                helper.AddRange(node.Children);
                result.AddRange(node.Children);
                for (; i < helper.Count; i++)
                {
                    object childKey = helper[i];
                    node = hierarchy[childKey];
                    if (node.Children != null)
                    {
                        result.AddRange(node.Children);
                        helper.AddRange(node.Children);
                    }
                }
            }
            return result.ToArray();
        }
            
        /// <summary>
        /// Follows ParentId upward, nearest parent first, stopping at the root, which isn't
        /// included, or at a null or DBNull parent. The result is empty for an unknown key or a
        /// top-level node.
        /// </summary>
        public IList GetAllAncestorKeys(object key)
        {
            List<object> result = new List<object>();
            NodeData node;
            if (this.hierarchy.TryGetValue(key, out node))
            {
                object parentKey = node.ParentId;
                while (!CommonExtensions.IsNullOrDBNull(parentKey) &&
                        !object.Equals(parentKey, NodeData.RootValue))
                {
                    result.Add(parentKey);
                    parentKey = hierarchy[parentKey].ParentId;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the node's own Children list, so the caller's changes alter the hierarchy.
        /// Returns null for an unknown key.
        /// </summary>
        public IList GetChildKeys(object key)
        {
            NodeData node;
            if (this.hierarchy.TryGetValue(key, out node))
                return node.Children;
            else
                return null;
        }
    
        /// <summary>
        /// Collects leaf keys under the key breadth-first. A leaf key returns itself, and an
        /// unknown key returns null.
        /// </summary>
        public object[] GetLeafKeys(object key)
        {
            NodeData node;
            if (this.hierarchy.TryGetValue(key, out node))
            {
                List<object> result = new List<object>();
                if (IsLeafNode(node)) result.Add(key);
                else
                {
                    List<object> helper = new List<object>();
                    int i = 0;
                    helper.AddRange(node.Children);
                    for (; i < helper.Count; i++)
                    {
                        object childKey = helper[i];
                        node = hierarchy[childKey];
                        if (IsLeafNode(node)) result.Add(childKey);
                        else helper.AddRange(node.Children);
                    }
                }
                return result.ToArray();
            }
            else return null;
        }
        
        /// <summary>
        /// Counts leaves like GetLeafKeys, but gives 0 rather than 1 when the key is itself a leaf,
        /// and 0 for an unknown key.
        /// </summary>
        public int GetLeafKeysCount(object key)
        {
            NodeData node;
            if (this.hierarchy.TryGetValue(key, out node) && !IsLeafNode(node))
            {
                List<object> helper = new List<object>();
                int i = 0;
                int result = 0;
                helper.AddRange(node.Children);
                for (; i < helper.Count; i++)
                {
                    object childKey = helper[i];
                    node = hierarchy[childKey];
                    if (IsLeafNode(node)) result++;
                    else helper.AddRange(node.Children);
                }
                return result;
            }
            return 0;
        }

        /// <summary>
        /// Finds the nearest member of keys after start (down) or before it (up) in preorder. It
        /// checks start unless ignoreStartKey, then start's subtree when going down, then at each
        /// level upward the siblings on that side. With allowLoop it wraps to the other end of the
        /// tree and stops on reaching start. Returns null if nothing matches; start must be in the
        /// hierarchy, or the indexer below throws.
        /// </summary>
        public object FindKey(object start, object[] keys, bool down,
            bool ignoreStartKey, bool allowLoop)
        {
            if (!ignoreStartKey && keys.Contains(start))
                return start;
    
            NodeData node = hierarchy[start];
            // Only the downward search enters the subtree, since its nodes follow start in
            // preorder.
            if (down && !IsLeafNode(node))
            {
                object key = FindKey(node.Children, keys, down);
                if (key != null) return key;
            }
    
            object currentKey = start;
            NodeData currentNode = node;
            List<object> parents = new List<object>();
            while (!object.Equals(currentKey, NodeData.RootValue))
            {
                parents.Add(currentKey);
    
                // currentNode receives the parent node, which becomes node at the next level.
                List<object> siblings = FindSiblings(currentKey, node, down, out currentNode);
                object key = FindKey(siblings, keys, down);
                if (key != null) return key;
    
                currentKey = node.ParentId;
                node = currentNode;
                // Going up, the parent comes before its children in preorder, so it is checked
                // after the earlier siblings' subtrees and before moving higher.
                if (!down && !object.Equals(currentKey, NodeData.RootValue) && keys.Contains(currentKey))
                    return currentKey;
            }
            // parents ends with start's top-level ancestor, and the wrap covers the root's
            // children from that ancestor to the far end. Example: root children [A, B, C], start
            // B1 under B, down, keys {A}. B1 has no children or later siblings, C's subtree has no
            // match, then the wrap searches [A, B] and returns A.
            if (allowLoop)
            {
                // Going down from the root, the first pass has already covered the whole tree.
                if (down && object.Equals(start, NodeData.RootValue)) return null;

                node = hierarchy[NodeData.RootValue];
                // This is null when start is the root going up; the sibling list below is then
                // empty and nothing is found.
                object parentKey = parents.LastOrDefault();
                List<object> siblings = FindSiblingsFromEnd(node, down, parentKey);
                return SearchForKey(siblings, keys, down, start);
            }
            return null;
        }

        /// <summary>
        /// Lists key's siblings after it (down) or before it (up), in list order, and returns the
        /// parent through parentNode. The list is empty if the parent has no entry. readToggle
        /// starts on for up and collects until key is met; for down it turns on at key.
        /// </summary>
        private List<object> FindSiblings(object key, NodeData node, bool down,
            out NodeData parentNode)
        {
            List<object> result = new List<object>();
            if (this.hierarchy.TryGetValue(node.ParentId, out parentNode))
            {
                bool readToggle = !down;
                foreach (object childKey in parentNode.Children)
                {
                    if (object.Equals(childKey, key))
                    {
                        readToggle = !readToggle;
                        if (down) continue;
                        else break;
                    }
    
                    if (readToggle) result.Add(childKey);
                }
            }
            return result;
        }

        /// <summary>
        /// Picks root children for the wrap. Going down, it takes those from the first up to and
        /// including keyFromend; going up, it takes keyFromend and everything after it.
        /// </summary>
        private List<object> FindSiblingsFromEnd(NodeData node, bool down, object keyFromend)
        {
            List<object> result = new List<object>();
            bool readToggle = down;
            foreach (object childKey in node.Children)
            {
                if (object.Equals(childKey, keyFromend))
                {
                    result.Add(childKey);
                    readToggle = !readToggle;
                    if (down) break;
                    else continue;
                }

                if (readToggle) result.Add(childKey);
            }
            return result;
        }

        /// <summary>
        /// Same depth-first search as the private FindKey, but meeting exceptian, the start key,
        /// ends that level with null, so the wrap never passes start.
        /// </summary>
        private object SearchForKey(List<object> keyList, object[] keys, bool down, object exceptian)
        {
            if (down)
            {
                for (int i = 0; i < keyList.Count; i++)
                {
                    object childKey = keyList[i];

                    if (object.Equals(childKey, exceptian))
                        return null;

                    if (keys.Contains(childKey))
                        return childKey;

                    NodeData node;
                    if (this.hierarchy.TryGetValue(childKey, out node) && !IsLeafNode(node))
                    {
                        object key = SearchForKey(node.Children, keys, down, exceptian);
                        if (key != null)
                            return key;
                    }
                }
            }
            else
            {
                for (int i = keyList.Count - 1; i >= 0; i--)
                {
                    object childKey = keyList[i];

                    if (object.Equals(childKey, exceptian))
                        return null;

                    if (keys.Contains(childKey))
                        return childKey;

                    NodeData node;
                    if (this.hierarchy.TryGetValue(childKey, out node) && !IsLeafNode(node))
                    {
                        object key = SearchForKey(node.Children, keys, down, exceptian);
                        if (key != null)
                            return key;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Searches keyList and the subtrees under it depth-first for the first member of keys.
        /// Going down it runs forward, checking each node before its children. Going up it runs
        /// backward, again checking each node before its children, which are also scanned backward.
        /// </summary>
        private object FindKey(List<object> keyList, object[] keys, bool down)
        {
            if (down)
            {
                for (int i = 0; i < keyList.Count; i++)
                {
                    object childKey = keyList[i];
                    
                    if (keys.Contains(childKey))
                        return childKey;

                    NodeData node;
                    if (this.hierarchy.TryGetValue(childKey, out node) && !IsLeafNode(node))
                    {
                        object key = FindKey(node.Children, keys, down);
                        if (key != null)
                            return key;
                    }
                }
            }
            else
            {
                for (int i = keyList.Count - 1; i >= 0; i--)
                {
                    object childKey = keyList[i];

                    if (keys.Contains(childKey))
                        return childKey;

                    NodeData node;
                    if (this.hierarchy.TryGetValue(childKey, out node) && !IsLeafNode(node))
                    {
                        object key = FindKey(node.Children, keys, down);
                        if (key != null)
                            return key;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A null or empty Children list marks a leaf.
        /// </summary>
        private bool IsLeafNode(NodeData node)
        {
            return node.Children == null || node.Children.Count == 0;
        }
    }
	
	/// <summary>
	/// List provider that also loads its rows' key/parent pairs into a TreeListHierarchy and
	/// aggregates rows under one parent. Subclasses must set ParentKeyField.
	/// </summary>
	public abstract class TreeDataProviderBase : ListDataProviderBase, ITreeDataProvider, ITreeSummaryProvider
	{
		/// <summary>
		/// Column holding each row's parent key, empty until a subclass sets ParentKeyField.
		/// </summary>
		private string parentKeyField;
	
		protected TreeDataProviderBase(IDataContext dataContext)
			: base(dataContext)
		{
			parentKeyField = string.Empty;
		}
	
		protected TreeDataProviderBase(IDataContext dataContext, bool useConfigDatabase)
			: base(dataContext, useConfigDatabase)
		{
			parentKeyField = string.Empty;
		}
	
		public virtual bool RequiresDataExpressionSyntax { get { return false; } }
		
		/// <summary>
		/// Starts with afterError false, so one retry is allowed after a handled failure.
		/// </summary>
		public virtual void LoadHierarchy(TreeListHierarchy hierarchy, string filterExpression,
			string[] sortExpressions)
		{
			LoadHierarchy(hierarchy, filterExpression, sortExpressions, false);
		}
		
		public void LoadHierarchy(TreeListHierarchy hierarchy, string filterExpression,
			string[] sortExpressions, bool afterError)
		{
			string fixedFilterExpr = ConvertFilterExpression(filterExpression);
			IList<string> requiredFields = new List<string>();
			// The parent key column is required because each row is read for both KeyField and
			// ParentKeyField.
			AddParentKeyField(requiredFields);
			var seqQueryingFields = CreateFromFields(requiredFields, sortExpressions);
			bool isCustomized;
			// When isCustomized is set, no mandatory or dynamic filter is appended, and the sort
			// and field builders get false.
			string from = GetFullFrom(seqQueryingFields, true, fixedFilterExpr, out isCustomized);
			
			string filter;
			if (isCustomized) filter = string.Empty;
			else
			{
				filter = AppendMandatoryAndDynamicFilters(fixedFilterExpr);	
			}
			
			string sort = CreateSortExpression(sortExpressions, !isCustomized, true);

			string fields = CreateFieldsExpression(requiredFields, !isCustomized);
			#region Hierarchy SQL query
			using (IDbConnection connection = CreateConnection())
			{
				IDbCommand command = connection.CreateCommand();
				command.CommandText =  dataContext.Query
                    .Select(fields).From(from).Where(filter).OrderBy(sort)
                    .ToString();
				PrepareConnectionBeforeExecute(connection, command, true);
			#endregion
				// Pairs are buffered from here on, and EndLoading below builds the nodes.
				hierarchy.BeginLoading();
				bool exceptionOccurred = false;
				try
				{
					IDataReader dataReader = command.ExecuteReader(CommandBehavior.CloseConnection);
					while(dataReader.Read())
					{
						// Null, DBNull and -1 parents all become the root key, so such rows end up
						// at the top level.
						object parentKey = ConvertParentKey(dataReader[ParentKeyField]);
						hierarchy.Add(dataReader[KeyField], parentKey);
					}
				}
				catch (DbException ex)
				{
					// If the handler accepts the error on a first attempt, it is swallowed and the
					// load is repeated below. Otherwise it is rethrown with its stack and
					// EndLoading never runs, so the existing nodes stay as they were.
					exceptionOccurred = true;
					#region Obsługa SQL exception
					bool exceptionProcessed = false;
					if (!afterError)
					{
						exceptionProcessed = OnCustomizedQueryException(ex);
					}
					if (!exceptionProcessed) throw;
					#endregion
				}
				catch (ArgumentException ex)
				{
					// ArgumentException gets the same handling; it also covers a duplicate or null
					// row key rejected by TreeListHierarchy.Add.
					exceptionOccurred = true;
					#region Obsługa błędu nieistniejącego pola (TreeList)
					bool exceptionProcessed = false;
					if (!afterError)
					{
						exceptionProcessed = OnCustomizedQueryException(ex);
					}
					if (!exceptionProcessed)
						throw;
					#endregion
				}
				// Runs after a handled error too, building nodes from the rows read so far, which
				// Clear then discards.
				hierarchy.EndLoading();
				if(exceptionOccurred)
				{
					hierarchy.Clear();
					// The retry rebuilds the query with afterError true, so a second failure isn't
					// offered to the handler and propagates; the recursion happens at most once.
					LoadHierarchy(hierarchy, filterExpression, sortExpressions, true);
				}
			}
		}
		
		/// <summary>
		/// Returns the key of each row matching the filter, in query sort order, without building a
		/// hierarchy. Database errors aren't handled here.
		/// </summary>
		public virtual IList<object> GetAllMatchingKeys(string filterExpression, string[] sortExpressions)
		{
			string fixedFilterExpr = ConvertFilterExpression(filterExpression);
			// determine from clause and names of querying fields:
			bool isCustomized;
			// The FROM clause is built from the key and sort fields, and a customized FROM again
			// drops the mandatory and dynamic filters.
			string from = GetFullFrom(CreateFromFields(KeyFields, sortExpressions), 
			                          true, fixedFilterExpr, out isCustomized);

			string filter;
			if (isCustomized) filter = string.Empty;
			else filter = AppendMandatoryAndDynamicFilters(fixedFilterExpr);

			string sort = CreateSortExpression(sortExpressions, !isCustomized, true);

			string fields = CreateFieldsExpression(new List<string>(), !isCustomized);
			#region Hierarchy SQL query
			List<object> keyList = new List<object>();
			using (IDbConnection connection = CreateConnection())
			{
				IDbCommand command = connection.CreateCommand();
				command.CommandText =  dataContext.Query.Select(fields).From(from).Where(filter).OrderBy(sort)
					.ToString();
				PrepareConnectionBeforeExecute(connection, command, true);
				IDataReader dataReader = command.ExecuteReader(CommandBehavior.CloseConnection);
				while(dataReader.Read())
				{
					object childKey = dataReader[KeyField];
					keyList.Add(childKey);
				}
			}
			#endregion
			return keyList;
		}

		/// <summary>
		/// Aggregates over rows that match filterExpression and have parentKey as parent, joining
		/// both conditions with AND and passing them to the string-filter overload.
		/// </summary>
		public virtual object GetSummary(SummaryExpression summaryExpression,
			string filterExpression, object parentKey)
		{
			return GetSummary(summaryExpression,
				DataContext.Where.Condition(filterExpression)
				.And.Condition(CreateParentKeyFilter(parentKey)).ToString());
		}
		
		[Localizable(false)]
		protected string ParentKeyField
		{
			get { return parentKeyField; }
			set { parentKeyField = value; }
		}

		/// <summary>
		/// Builds an equality filter on ParentKeyField; it is virtual so subclasses can change how
		/// a parent is matched.
		/// </summary>
		[Localizable(false)]
		protected virtual string CreateParentKeyFilter(object value)
		{
			return DataContext.Where.Equals(ParentKeyField, value).ToString();
		}

		/// <summary>
		/// Makes list queries fetch the parent key column as well.
		/// </summary>
		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);
			AddParentKeyField(fields);
		}
		
		/// <summary>
		/// AddIfNotContains stops the column from being listed twice.
		/// </summary>
		private void AddParentKeyField(IList<string> fields)
		{
			fields.AddIfNotContains(ParentKeyField);
		}

		/// <summary>
		/// Null, DBNull or a value equal to RootValue become RootValue; any other value is returned
		/// unchanged.
		/// </summary>
		protected object ConvertParentKey(object key)
		{
			// key.Equals on a boxed value compares the type too, so only an int -1 matches
			// RootValue, and a long -1, for example, stays a normal key.
			if(key.IsNullOrDBNull() || key.Equals(NodeData.RootValue))
				return NodeData.RootValue;
			return key;
		}
	}
}
