// Stands in for the DevExpress tree list's painting: a TreeView that shows the nodes (each node's visible column texts) and passes input back.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>Shows a TreeList: one TreeNode per TreeListNode (text: the visible columns' display texts), with expand/collapse,
    /// check boxes, focus and selection passed to the TreeList, and the TreeView's mouse and key events raised on the TreeList.</summary>
    internal sealed class TreeListHost : TreeView
    {
        private readonly TreeList owner;
        private readonly Dictionary<TreeListNode, TreeNode> map = new Dictionary<TreeListNode, TreeNode>();
        private bool syncing;

        public TreeListHost(TreeList owner)
        {
            this.owner = owner;
            HideSelection = false;
            FullRowSelect = true;
        }

        /// <summary>The visible nodes in display order.</summary>
        public List<TreeListNode> VisibleNodes
        {
            get
            {
                var result = new List<TreeListNode>();
                void Walk(TreeListNodes c)
                {
                    foreach (TreeListNode n in c)
                    {
                        if (!n.Visible) continue;
                        result.Add(n);
                        if (n.Expanded && n.HasNodesCollection) Walk(n.Nodes);
                    }
                }
                Walk(owner.Nodes);
                return result;
            }
        }

        public int TopVisibleIndex
        {
            get => TopNode?.Tag is TreeListNode n ? VisibleNodes.IndexOf(n) : 0;
            set
            {
                var n = VisibleNodes.ElementAtOrDefault(value);
                if (n != null && map.TryGetValue(n, out var tn)) TopNode = tn;
            }
        }

        private string TextOf(TreeListNode node)
        {
            var cols = owner.VisibleColumns;
            if (cols.Count == 0) return node.Tag?.ToString() ?? string.Empty;
            // The real TreeList draws each visible column in its own cell, but in this stub a node
            // is a single TreeView label that joins the columns' display texts with " | ".
            return string.Join(" | ", cols.Select(c => owner.GetNodeDisplayText(node, c)));
        }

        /// <summary>Recreates the TreeView nodes from the TreeList's nodes.</summary>
        public void Rebuild()
        {
            syncing = true;
            BeginUpdate();
            try
            {
                Nodes.Clear();
                map.Clear();
                CheckBoxes = owner.OptionsView.ShowCheckBoxes;
                ShowRootLines = owner.OptionsView.ShowRoot;
                ShowLines = owner.OptionsView.ShowRoot;
                ShowPlusMinus = owner.OptionsView.ShowButtons;
                AllowDrop = owner.AllowDrop;
                Add(Nodes, owner.Nodes);
                owner.UpdateHeader();
            }
            finally
            {
                EndUpdate();
                syncing = false;
            }
            SyncFocus();
            owner.OnHostLayoutUpdated();
        }

        private int lastTopIndex = -1;
        /// <summary>A scroll (bar, wheel or keys) that moves the top node tells the tree.</summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            const int WM_VSCROLL = 0x115, WM_MOUSEWHEEL = 0x20A, WM_KEYDOWN = 0x100;
            if (m.Msg == WM_VSCROLL || m.Msg == WM_MOUSEWHEEL || m.Msg == WM_KEYDOWN) CheckTopIndex();
        }
        internal void CheckTopIndex()
        {
            int top = TopVisibleIndex;
            if (top == lastTopIndex) return;
            lastTopIndex = top;
            owner.OnHostTopVisibleNodeIndexChanged();
        }

        private void Add(TreeNodeCollection target, TreeListNodes source)
        {
            foreach (TreeListNode n in source)
            {
                if (!n.Visible) continue;
                var tn = new TreeNode(TextOf(n)) { Tag = n, Checked = n.Checked };
                Style(tn, n);
                map[n] = tn;
                target.Add(tn);
                if (n.HasNodesCollection) Add(tn.Nodes, n.Nodes);
                else if (n.HasChildren) tn.Nodes.Add(new TreeNode());
                if (n.Expanded) tn.Expand();
            }
        }

        private void Style(TreeNode tn, TreeListNode n)
        {
            // Only the first visible column's cell appearance is read, and it colours the whole
            // row, whereas the real TreeList applies the appearance of each cell on its own.
            var col = owner.VisibleColumns.FirstOrDefault();
            if (col == null) return;
            var a = owner.GetNodeCellStyle(n, col);
            if (a.Options.UseBackColor) tn.BackColor = a.BackColor;
            if (a.Options.UseForeColor) tn.ForeColor = a.ForeColor;
            if (a.Options.UseFont && a.Font != null) tn.NodeFont = a.Font;
        }

        public void RefreshNode(TreeListNode node)
        {
            if (node == null || !map.TryGetValue(node, out var tn) || !node.Visible) { Rebuild(); return; }
            syncing = true;
            try
            {
                tn.Text = TextOf(node);
                tn.Checked = node.Checked;
                Style(tn, node);
                if (node.HasNodesCollection && tn.Nodes.Count != node.Nodes.Count(c => c.Visible)) { syncing = false; Rebuild(); }
            }
            finally { syncing = false; }
        }

        public void OnNodeExpanded(TreeListNode node)
        {
            if (!map.TryGetValue(node, out var tn)) return;
            syncing = true;
            try
            {
                if (node.Expanded)
                {
                    if (node.HasNodesCollection && tn.Nodes.Count != node.Nodes.Count(c => c.Visible)) { tn.Nodes.Clear(); Add(tn.Nodes, node.Nodes); }
                    tn.Expand();
                }
                else tn.Collapse();
            }
            finally { syncing = false; }
        }

        public void OnNodeChecked(TreeListNode node)
        {
            if (!map.TryGetValue(node, out var tn)) return;
            syncing = true;
            try { tn.Checked = node.Checked; }
            finally { syncing = false; }
        }

        public void SyncFocus()
        {
            if (syncing) return;
            syncing = true;
            try
            {
                var f = owner.FocusedNode;
                SelectedNode = f != null && map.TryGetValue(f, out var tn) ? tn : null;
            }
            finally { syncing = false; }
        }

        public void EnsureVisible(TreeListNode node)
        {
            if (node != null && map.TryGetValue(node, out var tn)) tn.EnsureVisible();
        }

        /// <summary>
        /// In this stub, editing works only when LabelEdit is set and always edits the whole joined
        /// label, unlike the real TreeList, whose editor opens in the focused cell.
        /// </summary>
        public void BeginEditFocused() { if (LabelEdit && SelectedNode != null) SelectedNode.BeginEdit(); }
        public void EndEditFocused() { if (SelectedNode != null && SelectedNode.IsEditing) SelectedNode.EndEdit(false); }
        public void CancelEditFocused() { if (SelectedNode != null && SelectedNode.IsEditing) SelectedNode.EndEdit(true); }

        /// <summary>A label edit posts its text as the node's value in the focused column (ValidatingEditor may refuse it).</summary>
        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnAfterLabelEdit(e);
            if (e.Label != null && !e.CancelEdit && !owner.PostEditedText(e.Node?.Tag as TreeListNode, e.Label)) e.CancelEdit = true;
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (syncing) return;
            syncing = true;
            try { owner.FocusedNode = e.Node?.Tag as TreeListNode; }
            finally { syncing = false; }
            if (owner.FocusedNode != (e.Node?.Tag as TreeListNode)) SyncFocus();
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            if (syncing || !(e.Node.Tag is TreeListNode n)) return;
            n.Expanded = true;
            e.Cancel = !n.Expanded;
            if (!e.Cancel && n.HasNodesCollection && e.Node.Nodes.Count != n.Nodes.Count(c => c.Visible))
            {
                syncing = true;
                try { e.Node.Nodes.Clear(); Add(e.Node.Nodes, n.Nodes); }
                finally { syncing = false; }
            }
        }

        protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
        {
            base.OnBeforeCollapse(e);
            if (syncing || !(e.Node.Tag is TreeListNode n)) return;
            n.Expanded = false;
            e.Cancel = n.Expanded;
        }

        protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
        {
            base.OnBeforeCheck(e);
            if (syncing || !(e.Node.Tag is TreeListNode n)) return;
            // A click here only ever asks for Checked or Unchecked, so the indeterminate check
            // state that the real TreeList supports never comes from the user in this stub.
            e.Cancel = !owner.RaiseBeforeCheckNode(n, e.Node.Checked ? CheckState.Unchecked : CheckState.Checked);
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (syncing || !(e.Node.Tag is TreeListNode n)) return;
            n.CheckState = e.Node.Checked ? CheckState.Checked : CheckState.Unchecked;
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            if (e.Node?.Tag is TreeListNode clicked)
            {
                var col = owner.FocusedColumn ?? owner.VisibleColumns.FirstOrDefault();
                owner.RaiseRowCellClick(new RowCellClickEventArgs(ToOwner(e), clicked, col, col != null ? owner.GetNodeValue(clicked, col) : null));
            }
            if (e.Button != MouseButtons.Right) return;
            SelectedNode = e.Node;
            var menu = new DevExpress.XtraTreeList.Menu.TreeListNodeMenu(owner);
            var args = new PopupMenuShowingEventArgs(menu, new Point(e.X + Left, e.Y + Top), true)
            {
                HitInfo = owner.CalcHitInfo(new Point(e.X + Left, e.Y + Top)),
                MenuType = DevExpress.XtraTreeList.Menu.TreeListMenuType.Node
            };
            owner.RaisePopupMenuShowingInternal(args);
            if (args.Allow && args.Menu != null && args.Menu.Items.Count > 0) args.Menu.ShowPopup(owner, args.Point);
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            if ((e.Item as TreeNode)?.Tag is TreeListNode n) owner.StartNodeDrag(n);
        }

        private MouseEventArgs ToOwner(MouseEventArgs e) => new MouseEventArgs(e.Button, e.Clicks, e.X + Left, e.Y + Top, e.Delta);
        protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); owner.OnHostMouse(0, ToOwner(e)); }
        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); owner.OnHostMouse(1, ToOwner(e)); }
        protected override void OnMouseClick(MouseEventArgs e) { base.OnMouseClick(e); owner.OnHostMouse(2, ToOwner(e)); }
        protected override void OnMouseDoubleClick(MouseEventArgs e) { base.OnMouseDoubleClick(e); owner.OnHostMouse(3, ToOwner(e)); }
        protected override void OnMouseMove(MouseEventArgs e) { base.OnMouseMove(e); owner.OnHostMouse(4, ToOwner(e)); }
        protected override void OnKeyDown(KeyEventArgs e) { owner.OnHostKey(e); if (!e.Handled) base.OnKeyDown(e); }
        protected override void OnKeyUp(KeyEventArgs e) { owner.OnHostKeyUp(e); if (!e.Handled) base.OnKeyUp(e); }
        protected override void OnKeyPress(KeyPressEventArgs e) { owner.OnHostKeyPress(e); if (!e.Handled) base.OnKeyPress(e); }
        protected override void OnDragOver(DragEventArgs drgevent) { base.OnDragOver(drgevent); owner.OnHostDrag(0, drgevent); }
        protected override void OnDragDrop(DragEventArgs drgevent) { base.OnDragDrop(drgevent); owner.OnHostDrag(1, drgevent); }
        protected override void OnDragEnter(DragEventArgs drgevent) { base.OnDragEnter(drgevent); owner.OnHostDrag(2, drgevent); }
    }

    public partial class TreeList
    {
        /// <summary>Raises the TreeList's own mouse events for input on its TreeView.</summary>
        internal void OnHostMouse(int kind, MouseEventArgs e)
        {
            switch (kind)
            {
                case 0: OnMouseDown(e); break;
                case 1: OnMouseUp(e); break;
                case 2: OnClick(e); OnMouseClick(e); break;
                case 3: OnDoubleClick(e); OnMouseDoubleClick(e); break;
                case 4: OnMouseMove(e); break;
            }
        }
        internal void OnHostKey(KeyEventArgs e) => OnKeyDown(e);
        internal void OnHostKeyUp(KeyEventArgs e) => OnKeyUp(e);
        internal void OnHostKeyPress(KeyPressEventArgs e) => OnKeyPress(e);
        internal void OnHostDrag(int kind, DragEventArgs e)
        {
            switch (kind)
            {
                case 0: OnDragOver(e); break;
                case 1: OnDragDrop(e); break;
                case 2: OnDragEnter(e); break;
            }
        }
    }
}
