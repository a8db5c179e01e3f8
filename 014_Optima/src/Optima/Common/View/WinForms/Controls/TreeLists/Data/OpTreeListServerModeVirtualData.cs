/*
 * Supplies tree list nodes in server mode from a data source reached through
 * OpTreeListServerModeVirtualDataHelper, loading each level only when a node is opened or checked.
 * Child lists from the source hold node keys; each child node stores its key, is registered in
 * _id2Node, and gets HasChildren from the helper's child count. LoadData later fills rows with
 * full items found by key and marks their nodes pending, which makes GetDataRow return those
 * items. The base class's private row cache and root field are shared through reflection, and
 * appending or child change notifications throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using Optima.Common.Helpers;


namespace Optima.Common.View.WinForms.Controls.TreeLists.Data
{
    public class OpTreeListServerModeVirtualData : OpTreeListVirtualData
    {
        #region .ctor
        public OpTreeListServerModeVirtualData(OpTreeListBase treeList, OpTreeListServerModeVirtualDataHelper virtualDataHelper)
            : base(treeList, virtualDataHelper)
        {
            this._root = null;

            this._id2Node = new Dictionary<object, OpTreeListNode>();

            // Holds the base TreeListVirtualData's own virtualNodeToDataRowCache dictionary, so
            // clearing and filling it here acts on the same dictionary object the base class
            // holds.
            this._virtualNodeToDataRowCacheFieldInfo =
                (Dictionary<object, VirtualDataRow>)ReflectionHelper.GetField(typeof(TreeListVirtualData), this, "virtualNodeToDataRowCache");

            // The base population runs directly here; the local PopulateColumnInfos wrapper skips
            // it when no helper is set.
            base.PopulateColumnInfos();
        }

        #endregion

        #region Fields

        private OpVirtualDataRow _root;
        /// <summary>
        /// Maps a child key to its node; a key loaded twice keeps the last node.
        /// </summary>
        private Dictionary<object, OpTreeListNode> _id2Node;

        private Dictionary<object, VirtualDataRow> _virtualNodeToDataRowCacheFieldInfo;
        #endregion

        #region internal methods
        protected OpTreeListServerModeVirtualDataHelper VirtualDataHelper
        {
            get { return base.VirtualDataHelper as OpTreeListServerModeVirtualDataHelper; }
        }

        protected override DataColumnInfoCollection CreateColumns()
        {
            return new OpServerModeDataColumnCollection(this);
        }
        #endregion

        #region Virtual mode
        public override void CreateRootNodes()
        {
            // The cache is emptied before rebuilding so that stale rows are not found by their
            // virtual nodes.
            this._virtualNodeToDataRowCacheFieldInfo.Clear();
            this._root = null;

            object dataSource = this.VirtualDataHelper.GetDataSource();
            if (dataSource != null)
            {
                // A data source that is itself an IList serves as the top-level child list;
                // otherwise the helper is asked for the children of key -1.
                IList children = (dataSource is IList) ? (dataSource as IList) : 
                    this.VirtualDataHelper.GetChildKeys(-1);

                if (children != null)
                {
                    // The root row has no columns and a null node, and its children are appended
                    // as top-level nodes. Marking it expanded keeps OpenChildNodes from appending
                    // them again.
                    this._root = new OpVirtualDataRow(0, this, dataSource, null, children, null);
                    this.CreateChildren(this._root, this._root.Children);
                    this._root.Expanded = true;
                }
            }

            // Writes the new root into the base class's private root field, or null when there is
            // no source or no child list.
            ReflectionHelper.SetField(typeof(TreeListVirtualData), this, "root", this._root);
        }

        public override object GetDataRow(int nodeID)
        {
            // Only rows whose node has been marked pending by LoadData expose their item; every
            // other node gives null.
            VirtualDataRow row = this.GetVirtualDataRow(nodeID);
            if (row != null && row.Node != null && ((OpTreeListNode)row.Node).GetPendingChange())
                return row.VirtualNode;
            return null;
        }

        public override void OpenChildNodes(TreeListNode node)
        {
            if (node == null) return;

            OpVirtualDataRow row = (OpVirtualDataRow) this.GetVirtualDataRow(node.Id);

            // Expanded guards against appending the same children twice; null children are
            // skipped.
            if (row != null && !row.Expanded && row.Children != null)
            {
                foreach (object child in row.Children)
                {
                    if (child == null) continue;

                    this.AppendInternal(node, this.GetCellsData(child, row.Children as DevExpress.XtraTreeList.TreeList.IVirtualTreeListData),
                        child, row.VirtualNode, null, null);
                }

                row.Expanded = true;
            }
        }

        protected override VirtualDataRow AddDataRow(object[] values, object virtualNode, object virtualParent,
            IList virtualChildCache, TreeListNode node)
        {
            // Without values the row is built from the tree's column count rather than from given
            // cells.
            VirtualDataRow dataRow = values == null
                ? new OpVirtualDataRow(TreeList.Columns.Count, this, virtualNode, virtualParent, virtualChildCache,
                    node)
                : new OpVirtualDataRow(values, this, virtualNode, virtualParent, virtualChildCache, node);

            this.DataStore.Add(dataRow);
            // Rows with a null virtual node are stored but not cached.
            this.AddVirtualDataRowToCache(virtualNode, dataRow);
            return dataRow;
        }

        public override void CheckNodeCellsData(TreeListNode node)
        {
            // A node flagged HasChildren that has no child nodes yet has not been loaded, so its
            // children are fetched now.
            if (node != null && node.HasChildren)
            {
                if (node.Nodes.Count == 0)
                {
                    LoadChildren((OpTreeListNode) node);
                }
            }
        }
        #endregion

        #region Virtual Data Implementation
        protected void CreateChildren(VirtualDataRow parentRow, IList children)
        {
            if (parentRow == null) return;

            if (children == null) return;

            foreach (object child in children)
            {
                if (child == null) continue;

                // Rows are appended without values; the node's key, its registration and its
                // HasChildren flag are set right after.
                OpTreeListNode childNode = (OpTreeListNode)this.AppendInternal(parentRow.Node, null, child, parentRow.VirtualNode, null, null).Node;
                this.SetChildRowValues(childNode, child);
            }
        }

        private void AddVirtualDataRowToCache(object virtualNode, VirtualDataRow dataRow)
        {
            if (virtualNode != null)
            {
                this._virtualNodeToDataRowCacheFieldInfo[virtualNode] = dataRow;
            }
        }

        protected internal OpTreeListNode GetNodeByKey(object key)
        {
            if (this._id2Node.ContainsKey(key)) return this._id2Node[key];
            return null;
        }

        protected internal void LoadChildren(OpTreeListNode node)
        {
            OpVirtualDataRow parentRow = (OpVirtualDataRow)this.GetVirtualDataRow(node.Id);
            // Child keys are requested by the node's stored key; a null list leaves the node
            // empty.
            IList children = this.VirtualDataHelper.GetChildKeys(node.Key) as IList;

            this.CreateChildren(parentRow, children);
            this.VirtualDataHelper.OnNodeCountChanged();
        }


        protected internal void LoadData(IList data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                object item = data[i];
                object nodeKey = this.VirtualDataHelper.GetNodeKey(item);
                // The key must already belong to a loaded node; the Dictionary indexer throws
                // KeyNotFoundException otherwise.
                OpTreeListNode node = this._id2Node[nodeKey];
                OpVirtualDataRow row = (OpVirtualDataRow)this.GetVirtualDataRow(node.Id);

                if (row != null)
                {
                    // The row's values are replaced as a whole and its virtual node becomes the
                    // full item, which GetDataRow then returns.
                    object[] columnValues = ConvertValues(GetCellsData(item, data as DevExpress.XtraTreeList.TreeList.IVirtualTreeListData));
                    row.ItemArray.Clear();
                    row.ItemArray.AddRange(columnValues);
                    row.VirtualNode = item;
                }
                node.SetPendingChange(true);
            }
        }

        private void SetChildRowValues(OpTreeListNode child, object childItem)
        {
            child.Key = childItem;

            this._id2Node[childItem] = child;
            // A positive child count marks the node as expandable without loading its children.
            child.HasChildren = this.VirtualDataHelper.GetChildCount(childItem) > 0;
        }

        protected internal DataColumnCollection GetDataColumnCollection()
        {
            return this.VirtualDataHelper?.GetDataColumnCollection();
        }

        /// <summary>
        /// Exposes the base SynchColumns so OpServerModeDataColumnCollection can build column
        /// infos.
        /// </summary>
        protected internal VisibleColumnsList SynchColumnsCore => this.SynchColumns;

        protected void PopulateColumnInfos()
        {
            if (this.VirtualDataHelper != null)
            {
                base.PopulateColumnInfos();
            }
        }

        #endregion

        #region Server mode
        /// <summary>
        /// Nodes come only from the data source, so manual appending and child change notifications
        /// throw.
        /// </summary>
        public override TreeListNode Append(TreeListNode parent, object values, object tag)
        {
            throw new NotSupportedException("This operation is not supported in server mode");
        }

        protected override void OnChildAdded(VirtualDataRow parent, int childIndex)
        {
            throw new NotSupportedException("This operation is not supported in server mode");
        }

        protected override void OnChildChanged(VirtualDataRow parent, int childIndex)
        {
            throw new NotSupportedException("This operation is not supported in server mode");
        }

        protected override void OnChildDeleted(VirtualDataRow parent, int deletedIndex)
        {
            throw new NotSupportedException("This operation is not supported in server mode");
        }

        protected override void OnChildMoved(VirtualDataRow parent, int oldIndex, int newIndex)
        {
            throw new NotSupportedException("This operation is not supported in server mode");
        }
        #endregion
    }
}
