/*
 * Connects server-mode tree data to a data source adapter. It asks an ITreeListAdapter for child
 * keys, child counts, descendants and data columns, and an ITreeListDataAdapter for node keys.
 * Lookup and focusing by key load or expand the nodes listed by GetDescendants before searching
 * the key map of OpTreeListServerModeVirtualData, and FillTree loads the whole tree. Successful
 * cell edits in non-user columns are also written to the adapter's IWritableDataProvider.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.DataAccess;
using SelectionModel;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Data
{
    public class OpTreeListServerModeVirtualDataHelper : OpTreeListVirtualDataHelper
    {
        public OpTreeListServerModeVirtualDataHelper(OpTreeListBase treeList) : base(treeList) {}

        public void FillTree()
        {
            // All loading happens inside one BeginUpdate/EndUpdate pair, so the node additions are
            // batched in a single update.
            base.BeginUpdate();
            foreach (TreeListNode node in this.TreeList.Nodes)
            {
                this.StartLoadChildrenRecursively(node);
            }
            base.EndUpdate();
        }

        public override bool SetCellDataViaEvent(object oldValue, object newValue, object node, TreeListColumn column, bool isCheckState)
        {
            // The data provider is written only after the base has accepted the change, and never
            // for user columns.
            bool b = base.SetCellDataViaEvent(oldValue, newValue, node, column, isCheckState);

            OpTreeListColumn oColumn = column as OpTreeListColumn;
            if (b && (oColumn == null || !oColumn.IsUserColumn))
            {
                ITreeListDataAdapter da = GetDataSource() as ITreeListDataAdapter;
                if (da != null)
                {
                    IWritableDataProvider wp = da.DataProvider as IWritableDataProvider;

                    if (wp != null)
                    {
                        // The provider is addressed by the node's key from the data adapter
                        // together with the column's FieldName.
                        object key = GetNodeKey(node);
                        wp.SetValue(key, column.FieldName, newValue);
                    }
                }
            }
            return b;
        }

        protected OpTreeListServerModeVirtualData Data
        {
            get { return base.Data as OpTreeListServerModeVirtualData; }
        }

        #region internal methods
        protected internal int GetChildCount(object parentKey)
        {
            object dataSource = GetDataSource();
            if (dataSource is ITreeListAdapter)
            {
                return ((ITreeListAdapter) dataSource).GetChildCount(parentKey);
            }
            return 0;
        }

        protected internal IList GetChildKeys(object parentKey)
        {
            object dataSource = GetDataSource();
            if (dataSource is ITreeListAdapter)
            {
                return ((ITreeListAdapter) dataSource).GetChildNodes(parentKey);
            }
            return null;
        }

        protected internal object GetNodeKey(object node)
        {
            object dataSource = GetDataSource();
            if (dataSource is ITreeListDataAdapter)
            {
                return ((ITreeListDataAdapter) dataSource).GetNodeKey(node);
            }
            return null;
        }

        protected internal OpTreeListNode GetNodeByKey(object key)
        {
            // A key that is not loaded yet is loaded on demand only when the adapter reports
            // HasChildren for it; otherwise null is returned.
            OpTreeListNode result = this.Data.GetNodeByKey(key);

            if (result == null)
            {
                ITreeListAdapter dataAdapter = GetDataSource() as ITreeListAdapter;
                if (dataAdapter != null && dataAdapter.HasChildren(key))
                {
                    IList hierarchyKeys = dataAdapter.GetDescendants(key);
                    base.BeginUpdate();
                    // Walks the descendants list from last to first and loads children only for
                    // entries that already have nodes, so a node loaded at one step can be found
                    // at a later step; the key is then looked up again.
                    for (int i = hierarchyKeys.Count - 1; i >= 0; i--)
                    {
                        OpTreeListNode node = this.Data.GetNodeByKey(hierarchyKeys[i]);
                        if (node != null)
                        {
                            this.StartLoadChildren(node);
                        }
                    }
                    base.EndUpdate();
                    result = this.Data.GetNodeByKey(key);
                }
            }
            return result;
        }

        /// <summary>
        /// Expands each node in the key's descendants list from last to first, then focuses the
        /// key's node if one exists; the result tells whether focusing happened.
        /// </summary>
        protected internal bool SetFocusedNodeByKey(object key)
        {
            object dataSource = GetDataSource();
            if (dataSource is ITreeListAdapter)
            {
                IList hierarchyKeys = (dataSource as ITreeListAdapter).GetDescendants(key);
                base.BeginUpdate();
                for (int i = hierarchyKeys.Count - 1; i >= 0; i--)
                {
                    OpTreeListNode node = this.Data.GetNodeByKey(hierarchyKeys[i]);
                    if (node != null)
                    {
                        node.Expanded = true;
                    }
                }
                base.EndUpdate();

                TreeListNode nodeByKey = this.Data.GetNodeByKey(key);
                if (nodeByKey != null)
                {
                    this.TreeList.FocusedNode = nodeByKey;
                }
                return nodeByKey != null;
            }
            return false;
        }

        protected internal void LoadData(IList data)
        {
            this.Data.LoadData(data);
        }

        protected internal DataColumnCollection GetDataColumnCollection()
        {
            object dataSource = GetDataSource();
            return (dataSource as ITreeListAdapter)?.GetDataColumns();
        }
        #endregion

        /// <summary>
        /// Loads children only for a node flagged HasChildren that has none yet, so repeated calls
        /// do not add them twice.
        /// </summary>
        private void StartLoadChildren(TreeListNode node)
        {
            if (node.HasChildren && node.Nodes.Count == 0)
            {
                this.Data.LoadChildren((OpTreeListNode) node);
                base.OnNodeCountChanged();
            }
        }

        /// <summary>
        /// The recursion reaches the children created by the load just above, so one call loads the
        /// node's whole subtree.
        /// </summary>
        private void StartLoadChildrenRecursively(TreeListNode node)
        {
            if (node.HasChildren && node.Nodes.Count == 0)
            {
                this.Data.LoadChildren((OpTreeListNode) node);
                base.OnNodeCountChanged();
            }

            foreach (TreeListNode childNode in node.Nodes) 
            { 
                this.StartLoadChildrenRecursively(childNode);
            }
        }
    }
}
