// Stands in for DevExpress.XtraTreeList.Nodes.TreeListNode / TreeListNodes: the tree's nodes, their child collections and cell values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A node of the tree: an id into the tree's data, a place among its siblings, child nodes and its state.</summary>
    public class TreeListNode
    {
        private readonly TreeList treeList;
        protected TreeListNodes owner;
        private TreeListNodes nodes;
        private bool expanded, visible = true, hasChildren;
        private CheckState checkState = CheckState.Unchecked;
        private int imageIndex = -1, selectImageIndex = -1, stateImageIndex = -1;

        public TreeListNode(int id, TreeListNodes owner)
        {
            Id = id;
            this.owner = owner;
            treeList = owner?.TreeList;
        }

        /// <summary>Tells the tree that this node changed (its NodeChanged event).</summary>
        protected void Changed(NodeChangeTypeEnum changeType) => TreeList?.OnNodeChangedCore(this, changeType);

        #region place in the tree
        public int Id { get; protected internal set; }
        public TreeList TreeList => treeList ?? owner?.TreeList;
        public TreeListNodes Owner => owner;
        internal void SetOwner(TreeListNodes newOwner) => owner = newOwner;
        public TreeListNode ParentNode => owner?.ParentNode;
        public TreeListNode RootNode { get { var n = this; while (n.ParentNode != null) n = n.ParentNode; return n; } }
        public TreeListNodes Nodes => nodes ?? (nodes = CreateNodes(TreeList));
        /// <summary>Creates this node's child collection (subclasses use their own collection type).</summary>
        protected virtual TreeListNodes CreateNodes(TreeList treeList) => new TreeListNodes(treeList, this);
        internal bool HasNodesCollection => nodes != null;
        public int Level { get { int l = 0; for (var p = ParentNode; p != null; p = p.ParentNode) l++; return l; } }
        public int Index => owner?.IndexOf(this) ?? -1;
        public TreeListNode NextNode => owner != null && Index + 1 < owner.Count ? owner[Index + 1] : null;
        public TreeListNode PrevNode => owner != null && Index > 0 ? owner[Index - 1] : null;
        public TreeListNode FirstNode => nodes != null && nodes.Count > 0 ? nodes[0] : null;
        public TreeListNode LastNode => nodes != null && nodes.Count > 0 ? nodes[nodes.Count - 1] : null;
        /// <summary>The next node in display order (first child, else next sibling, else an ancestor's next sibling).</summary>
        public TreeListNode NextVisibleNode
        {
            get
            {
                if (expanded && FirstNode != null) return FirstNode;
                for (var n = this; n != null; n = n.ParentNode) if (n.NextNode != null) return n.NextNode;
                return null;
            }
        }
        public TreeListNode PrevVisibleNode
        {
            get
            {
                var prev = PrevNode;
                if (prev == null) return ParentNode;
                while (prev.expanded && prev.LastNode != null) prev = prev.LastNode;
                return prev;
            }
        }
        public bool HasAsParent(TreeListNode node) { for (var p = ParentNode; p != null; p = p.ParentNode) if (p == node) return true; return false; }
        #endregion

        #region state
        public virtual bool Expanded
        {
            get => expanded;
            set { if (expanded == value) return; if (TreeList != null) TreeList.SetNodeExpanded(this, value); else expanded = value; }
        }
        internal void SetExpandedCore(bool value) => expanded = value;
        public virtual bool Visible { get => visible; set { if (visible == value) return; visible = value; TreeList?.OnNodeLayoutChanged(this); } }
        public virtual bool HasChildren { get => hasChildren || (nodes != null && nodes.Count > 0); set { hasChildren = value; TreeList?.OnNodeLayoutChanged(this); } }
        public bool Checked { get => checkState == CheckState.Checked; set => CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        public CheckState CheckState
        {
            get => checkState;
            set
            {
                if (checkState == value) return;
                var prev = checkState;
                checkState = value;
                OnCheckedChanged(prev, value);
                TreeList?.OnNodeCheckChanged(this);
            }
        }
        internal void SetCheckStateCore(CheckState value) => checkState = value;
        protected virtual void OnCheckedChanged(CheckState prevState, CheckState newState) { }
        public bool Selected
        {
            get => TreeList != null && TreeList.Selection.Contains(this);
            set { if (TreeList == null) return; if (value) TreeList.Selection.Add(this); else TreeList.Selection.Remove(this); }
        }
        public bool Focused => TreeList != null && TreeList.FocusedNode == this;
        public object Tag { get; set; }
        public virtual int ImageIndex { get => imageIndex; set { imageIndex = value; TreeList?.OnNodeLayoutChanged(this); } }
        public int SelectImageIndex { get => selectImageIndex; set { selectImageIndex = value; TreeList?.OnNodeLayoutChanged(this); } }
        public int StateImageIndex { get => stateImageIndex; set { stateImageIndex = value; TreeList?.OnNodeLayoutChanged(this); } }
        public void ExpandAll() { Expanded = true; if (nodes != null) foreach (TreeListNode n in nodes) n.ExpandAll(); }
        public void CollapseAll() { if (nodes != null) foreach (TreeListNode n in nodes) n.CollapseAll(); Expanded = false; }
        public void CheckAll() { Checked = true; if (nodes != null) foreach (TreeListNode n in nodes) n.CheckAll(); }
        public void UncheckAll() { Checked = false; if (nodes != null) foreach (TreeListNode n in nodes) n.UncheckAll(); }
        /// <summary>Moves this node's focus and selection to itself.</summary>
        public void Select() { if (TreeList != null) TreeList.FocusedNode = this; }
        #endregion

        #region values
        public object this[object columnID] { get => GetValue(columnID); set => SetValue(columnID, value); }
        /// <summary>A cell value: the column is a TreeListColumn, its absolute index or field name.</summary>
        public virtual object GetValue(object columnID) => TreeList?.GetNodeValue(this, columnID);
        public virtual void SetValue(object columnID, object value) => TreeList?.SetNodeValue(this, columnID, value);
        public virtual string GetDisplayText(object columnID) => TreeList?.GetNodeDisplayText(this, columnID) ?? string.Empty;
        #endregion

        public override string ToString() => GetType().Name + " " + Id;
    }

    /// <summary>The node of the auto filter row.</summary>
    public class TreeListAutoFilterNode : TreeListNode
    {
        public TreeListAutoFilterNode(TreeListNodes owner) : base(-100001, owner) { }
    }

    /// <summary>The child nodes of a node (or the tree's root nodes).</summary>
    public class TreeListNodes : IEnumerable<TreeListNode>, IList
    {
        private readonly List<TreeListNode> list = new List<TreeListNode>();

        public TreeListNodes(TreeList treeList) { TreeList = treeList; }
        public TreeListNodes(TreeList treeList, TreeListNode parentNode) { TreeList = treeList; ParentNode = parentNode; }

        public TreeList TreeList { get; }
        public TreeListNode ParentNode { get; }
        public int Count => list.Count;
        public TreeListNode this[int index] => list[index];
        public TreeListNode FirstNode => list.Count > 0 ? list[0] : null;
        public TreeListNode LastNode => list.Count > 0 ? list[list.Count - 1] : null;
        public int IndexOf(TreeListNode node) => list.IndexOf(node);
        public bool Contains(TreeListNode node) => list.Contains(node);

        /// <summary>Adds an unbound node whose cells take the values (an object array by column index, or a DataRow).</summary>
        public virtual TreeListNode Add(object nodeData) => TreeList?.AppendNode(nodeData, ParentNode);
        public TreeListNode Add(params object[] nodeData) => TreeList?.AppendNode(nodeData, ParentNode);
        public virtual void Remove(TreeListNode node)
        {
            if (TreeList != null) TreeList.DeleteNode(node); else RemoveCore(node);
        }
        public void RemoveAt(int index) => Remove(list[index]);
        public virtual void Clear()
        {
            if (TreeList != null) TreeList.ClearNodesOf(this); else ClearCore();
        }
        internal void AddCore(TreeListNode node) { node.SetOwner(this); list.Add(node); }
        internal void InsertCore(int index, TreeListNode node) { node.SetOwner(this); list.Insert(Math.Max(0, Math.Min(index, list.Count)), node); }
        internal void RemoveCore(TreeListNode node) { if (list.Remove(node)) node.SetOwner(null); }
        internal void ClearCore() { foreach (var n in list) n.SetOwner(null); list.Clear(); }
        internal void SortCore(Comparison<TreeListNode> comparison)
        {
            var ordered = list.Select((n, i) => new { n, i }).ToList();
            ordered.Sort((a, b) => { int r = comparison(a.n, b.n); return r != 0 ? r : a.i.CompareTo(b.i); });
            list.Clear();
            list.AddRange(ordered.Select(o => o.n));
        }
        internal void Move(TreeListNode node, int index)
        {
            list.Remove(node);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), node);
        }
        public TreeListNode[] ToArray() => list.ToArray();

        public IEnumerator<TreeListNode> GetEnumerator() => list.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        #region IList
        object IList.this[int index] { get => list[index]; set => throw new NotSupportedException(); }
        bool IList.IsReadOnly => false;
        bool IList.IsFixedSize => false;
        int IList.Add(object value) { Add(value); return list.Count - 1; }
        bool IList.Contains(object value) => value is TreeListNode n && list.Contains(n);
        int IList.IndexOf(object value) => value is TreeListNode n ? list.IndexOf(n) : -1;
        void IList.Insert(int index, object value) => throw new NotSupportedException();
        void IList.Remove(object value) { if (value is TreeListNode n) Remove(n); }
        void ICollection.CopyTo(Array array, int index) => ((ICollection)list).CopyTo(array, index);
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => this;
        #endregion
    }
}
