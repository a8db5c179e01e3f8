// Stands in for DevExpress.XtraTreeList.Handler.TreeListHandler: the tree's input handler and its states (regular, editing, incremental search, column pressed).
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Handler
{
    /// <summary>Handles the tree's keyboard and mouse input through its current state.</summary>
    public class TreeListHandler : IDisposable
    {
        private TreeListControlState controlState;

        public TreeListHandler(TreeList treeList) { TreeList = treeList; }
        public TreeList TreeList { get; }
        public TreeListState State => controlState?.State ?? TreeListState.Regular;
        public TreeListControlState ControlState => controlState ?? (controlState = CreateState(TreeListState.Regular));

        protected virtual TreeListControlState CreateState(TreeListState state)
        {
            switch (state)
            {
                case TreeListState.Editing: return new EditingState(this);
                case TreeListState.IncrementalSearch: return new IncrementalSearchState(this);
                case TreeListState.ColumnPressed: return new ColumnPressedState(this);
                default: return new RegularState(this);
            }
        }
        /// <summary>Switches to another state.</summary>
        protected void SetControlState(TreeListState state)
        {
            if (controlState != null && controlState.State == state) return;
            controlState = CreateState(state);
        }
        internal void SetControlStateInternal(TreeListState state) => SetControlState(state);

        public virtual void OnKeyDown(KeyEventArgs e) => ControlState.KeyDown(e);
        public virtual void OnKeyUp(KeyEventArgs e) { }
        public virtual void OnKeyPress(KeyPressEventArgs e) => ControlState.KeyPress(e);
        /// <summary>
        /// The mouse handlers have empty bodies in this stub, so a click never focuses a node,
        /// presses a column header or changes the state, unlike DevExpress, where the handler
        /// passes mouse input to its current state.
        /// </summary>
        public virtual void OnMouseDown(MouseEventArgs e) { }
        public virtual void OnMouseUp(MouseEventArgs e) { }
        public virtual void OnMouseMove(MouseEventArgs e) { }
        public virtual bool ProcessChildControlKey(KeyEventArgs e) => false;
        public virtual ToolTipControlInfo GetObjectTipInfo(Point point) => ControlState.GetObjectTipInfo(point);
        public virtual void Dispose() { }

        /// <summary>A state of the handler: how keys and the mouse are treated in it.</summary>
        public class TreeListControlState
        {
            public TreeListControlState(TreeListHandler handler, TreeListState state) { Handler = handler; State = state; }
            public TreeListHandler Handler { get; }
            public TreeListState State { get; }
            protected TreeList TreeList => Handler.TreeList;
            protected void SetState(TreeListState state) => Handler.SetControlStateInternal(state);
            internal void KeyDown(KeyEventArgs e) => KeyDownCore(e);
            internal void KeyPress(KeyPressEventArgs e) => KeyPressCore(e);
            protected virtual void KeyDownCore(KeyEventArgs e) { }
            protected virtual void KeyPressCore(KeyPressEventArgs e) { }
            public virtual ToolTipControlInfo GetObjectTipInfo(Point point)
            {
                var hit = GetHitTest(point);
                if (hit.Column != null && hit.HitInfoType == HitInfoType.Column && !string.IsNullOrEmpty(hit.Column.ToolTip))
                    return new ToolTipControlInfo(hit.Column, hit.Column.ToolTip);
                return null;
            }
            protected TreeListHitTest GetHitTest(Point point) => TreeList.ViewInfo.GetHitTest(point);
            protected bool IsHitTestNodeArea(HitInfoType hitInfoType) =>
                hitInfoType == HitInfoType.Cell || hitInfoType == HitInfoType.Row || hitInfoType == HitInfoType.RowIndent || hitInfoType == HitInfoType.Button ||
                hitInfoType == HitInfoType.SelectImage || hitInfoType == HitInfoType.StateImage || hitInfoType == HitInfoType.NodeCheckBox || hitInfoType == HitInfoType.RowIndicator;
        }

        public class RegularState : TreeListControlState
        {
            public RegularState(TreeListHandler handler) : base(handler, TreeListState.Regular) { }
        }

        public class EditingState : TreeListControlState
        {
            public EditingState(TreeListHandler handler) : base(handler, TreeListState.Editing) { }
            protected override void KeyDownCore(KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Escape) { TreeList.HideEditor(); SetState(TreeListState.Regular); }
                else if (e.KeyCode == Keys.Enter) { TreeList.CloseEditor(); SetState(TreeListState.Regular); }
            }
        }

        /// <summary>Typing finds the next node whose focused column's text starts with the typed text.</summary>
        public class IncrementalSearchState : TreeListControlState
        {
            private string text = string.Empty;
            public IncrementalSearchState(TreeListHandler handler) : base(handler, TreeListState.IncrementalSearch) { }
            public string IncrementalText => text;
            protected override void KeyDownCore(KeyEventArgs e)
            {
                if (DoIncrementalSearchKeyDown(e)) e.Handled = true;
            }
            protected override void KeyPressCore(KeyPressEventArgs e)
            {
                if (char.IsControl(e.KeyChar)) return;
                if (DoIncrementalSearch(text + e.KeyChar)) { text += e.KeyChar; e.Handled = true; }
            }
            protected virtual bool DoIncrementalSearchKeyDown(KeyEventArgs e)
            {
                switch (e.KeyCode)
                {
                    case Keys.Escape: text = string.Empty; SetState(TreeListState.Regular); return true;
                    case Keys.Back: if (text.Length > 0) text = text.Substring(0, text.Length - 1); return true;
                    case Keys.Down when e.Control: return Find(true, true);
                    case Keys.Up when e.Control: return Find(false, true);
                }
                return false;
            }
            private bool Find(bool down, bool ignoreStart)
            {
                var node = FindNode(new FindNodeArgs(TreeList.FocusedNode ?? TreeList.Nodes.FirstNode, TreeList.FocusedColumn, text, ignoreStart, true, down));
                if (node == null) return false;
                TreeList.FocusedNode = node;
                return true;
            }
            protected virtual bool DoIncrementalSearch(string searchText)
            {
                var node = FindNode(new FindNodeArgs(TreeList.FocusedNode ?? TreeList.Nodes.FirstNode, TreeList.FocusedColumn, searchText, false, true, true));
                if (node == null) return false;
                TreeList.FocusedNode = node;
                return true;
            }
            protected virtual TreeListNode FindNode(FindNodeArgs e)
            {
                if (e.StartNode == null || e.Column == null || string.IsNullOrEmpty(e.Text)) return null;
                var node = e.IgnoreStartNode ? Step(e.StartNode, e.Down) : e.StartNode;
                var start = node;
                while (node != null)
                {
                    if (TreeList.GetNodeDisplayText(node, e.Column).StartsWith(e.Text, StringComparison.CurrentCultureIgnoreCase)) return node;
                    node = Step(node, e.Down);
                    if (node == null && e.AllowLoop) node = e.Down ? TreeList.Nodes.FirstNode : TreeList.GetNodeByVisibleIndex(TreeList.VisibleNodesCount - 1);
                    if (node == start) break;
                }
                return null;
            }
            private TreeListNode Step(TreeListNode node, bool down) => down ? GetNextNode(node) : GetPrevNode(node);
            protected TreeListNode GetNextNode(TreeListNode node) => node?.NextVisibleNode;
            protected TreeListNode GetPrevNode(TreeListNode node) => node?.PrevVisibleNode;

            public class FindNodeArgs
            {
                public FindNodeArgs(TreeListNode startNode, TreeListColumn column, string text, bool ignoreStartNode, bool allowLoop, bool down)
                {
                    StartNode = startNode; Column = column; Text = text; IgnoreStartNode = ignoreStartNode; AllowLoop = allowLoop; Down = down;
                }
                public TreeListNode StartNode { get; }
                public TreeListColumn Column { get; }
                public string Text { get; }
                public bool IgnoreStartNode { get; }
                public bool AllowLoop { get; }
                public bool Down { get; }
            }
        }

        /// <summary>A pressed column header: sorts by the column.</summary>
        public class ColumnPressedState : TreeListControlState
        {
            public ColumnPressedState(TreeListHandler handler) : base(handler, TreeListState.ColumnPressed) { }
            protected virtual void SetSortOrder(TreeListColumn column)
            {
                if (column == null || !column.OptionsColumn.AllowSort) return;
                column.SortOrder = column.SortOrder == System.Windows.Forms.SortOrder.Ascending ? System.Windows.Forms.SortOrder.Descending : System.Windows.Forms.SortOrder.Ascending;
            }
        }
    }
}
