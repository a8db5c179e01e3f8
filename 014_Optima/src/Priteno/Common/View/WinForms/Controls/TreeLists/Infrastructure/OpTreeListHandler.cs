/*
 * Handles keyboard and mouse input for tree list controls built on the DevExpress TreeListHandler.
 * The base handler maps key combinations, tested through predicates on KeyData, to tree actions:
 * collapse or expand, delete, add, clone, refresh, copy, check-box selection and focus changes.
 * Unhandled input then goes on to the DevExpress base. The base handler also swaps in its own
 * Regular, Editing, IncrementalSearch and ColumnPressed states, and two virtual factories let the
 * server-mode handler choose different search and column-pressed states. The sublist handler
 * overrides the Enter, Escape, Tab and double-click hooks to drive in-row editing, including
 * serial editing that moves from row to row.
 */
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Handler;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.View.WinForms.Common;
using Priteno.Common.View.WinForms.Controls.TreeLists.Infrastructure;
using System.Drawing;
using System.Windows.Forms;

using Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure;
using Optima.Common.View.WinForms.Controls.TreeLists;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using ListControlAddSerialArgs = Optima.Common.View.WinForms.Controls.ListControlAddSerialArgs;
using OpTreeList = Optima.Common.View.WinForms.Controls.OpTreeList;
using OpTreeListColumn = Optima.Common.View.WinForms.Controls.OpTreeListColumn;
using OpTreeListNode = Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListNode;
using OpTreeSublist = Optima.Common.View.WinForms.Controls.OpTreeSublist;
namespace Priteno.Common.View.WinForms.Controls.TreeLists.Infrastructure
{
    /// <summary>
    /// Chooses server-mode state objects whenever the tree list's ServerMode is on at the moment a
    /// state is created, and the standard ones otherwise.
    /// </summary>
    public class OpTreeListHandler : OpTreeListBaseHandler
    {
        private OpTreeList _treeList;

        public OpTreeListHandler(OpTreeList treeList) : base(treeList)
        {
            _treeList = null;
            _treeList = treeList;
        }

        /// <summary>
        /// CreateState in the base handler calls this each time the control enters
        /// IncrementalSearch, so ServerMode is read again on every entry and not only once at
        /// construction.
        /// </summary>
        protected override IncrementalSearchState CreateIncrementalSearchState()
        {
            if (_treeList.ServerMode)
                return new OpServerModeIncrementalSearchState(this);

            return base.CreateIncrementalSearchState();
        }

        protected override ColumnPressedState CreateColumnPressedState()
        {
            if (_treeList.ServerMode)
                return new OpServerModeColumnPressedState(this);

            return base.CreateColumnPressedState();
        }
    }

    public class OpTreeSublistHandler : OpTreeListBaseHandler
    {
        private OpTreeSublist _treeList;

        /// <summary>
        /// Keeps its own typed reference because the sublist hooks need members that the base
        /// handler's OpTreeListBase reference does not expose.
        /// </summary>
        public OpTreeSublistHandler(OpTreeSublist treeList) : base(treeList)
        {
            _treeList = treeList;
        }

        protected override void OnNodeDoubleClick(TreeListNode node, TreeListColumn column)
        {
            // KeepEditor is set before the base call, which raises OnItemAccepted with the
            // DoubleClick cause, so the flag is already in place while that acceptance is handled.
            _treeList.KeepEditor = true;
            base.OnNodeDoubleClick(node, column);
        }

        protected override void OnEmptyListDoubleClick()
        {
            // The mouse double-click handler only calls this when the list is empty, and the node
            // count is checked again here. DisableAcceptRow is set before add-new is raised, so
            // the add-new handler already sees it.
            if (!_treeList.IsCurrentRowEditing && _treeList.NodesCount == 0 && _treeList.AddingEnabled)
            {
                _treeList.DisableAcceptRow = true;
                _treeList.RaiseAddNewItem(new ListControlAddNewItemArgs(ListControlAddCause.DoubleClick));
                _treeList.KeepEditor = true;
            }
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            // The base runs first so the click can move focus. If the focused column is then not
            // editable while a row is editing, the edit is ended.
            base.OnMouseUp(e);

            if (_treeList.IsCurrentRowEditing && !_treeList.IsColumnEditable(_treeList.FocusedColumn))
                _treeList.EndCurrentEdit();
        }

        protected override void OnEscape()
        {
            // Escape only cancels an active row edit. When no row is editing, this does nothing,
            // just like the empty base hook.
            if (_treeList.IsCurrentRowEditing)
                _treeList.CancelCurrentEdit();
        }

        protected override void OnEnter(KeyEventArgs e)
        {
            if (_treeList.IsCurrentRowEditing)
            {
                // The flag is read before CheckCanEndCurrentRowEditing runs, and the value from
                // that moment decides whether editing continues on the next row. It is then set
                // back to true explicitly before moving on.
                bool keepStartedSerialOperation = _treeList.StartedSerialOperation;

                if (_treeList.CheckCanEndCurrentRowEditing() && keepStartedSerialOperation)
                {
                    // When there is no next item, the serial run stops. The editing row has passed
                    // the end check, but nothing is accepted and focus stays where it is.
                    if (_treeList.NextItem(false) != null)
                    {
                        _treeList.StartedSerialOperation = true;
                        _treeList.MoveNext();
                        // The base Enter handling now acts on the node that MoveNext focused. It
                        // selects and accepts that node only when it is not a filter node and
                        // CanAcceptItem holds.
                        base.OnEnter(e);
                    }
                }
            }
            else
            {
                // Enter on an empty list with adding enabled raises add-new with the EnterKey
                // cause, and then the normal accept path still runs.
                if (_treeList.NodesCount == 0 && _treeList.AddingEnabled)
                    _treeList.RaiseAddNewItem(new ListControlAddNewItemArgs(ListControlAddCause.EnterKey));

                base.OnEnter(e);
            }
        }

        protected override void OnAltEnter(KeyEventArgs e)
        {
            // Alt+Enter marks a serial operation and runs the sublist Enter logic. Nothing happens
            // when no node is focused. The base OnAltEnter is an empty hook.
            if (_treeList.FocusedNode != null)
            {
                _treeList.StartedSerialOperation = true;
                OnEnter(e);
            }

            base.OnAltEnter(e);
        }

        public override void OnKeyDown(KeyEventArgs e)
        {
            if (_treeList.IsCurrentRowEditing)
            {
                // Tab moves the editor one editable column forward, and Shift+Tab moves it one
                // back. The key is always suppressed and the base is skipped, even when the editor
                // update is locked, so the base key mapping never sees Tab while a row is editing.
                if (e.KeyData == Keys.Tab || e.KeyData == (Keys.Shift | Keys.Tab))
                {
                    if (!_treeList.IsUpdateEditorLocked)
                        _treeList.DoMoveEditableColumn(e.Shift ? -1 : 1);

                    e.SuppressKeyPress = true;
                    return;
                }
            }

            base.OnKeyDown(e);
        }

        public override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            // After any key is released, an editing row that has become invalid gets its editor
            // reopened.
            if (_treeList.IsCurrentRowEditing && _treeList.IsInvalidRow)
                _treeList.ShowEditor();
        }

        public override bool ProcessChildControlKey(KeyEventArgs e)
        {
            // While a row is editing, arrow keys skip the base processing and false is returned.
            // With no row editing, they go through the base.
            if (_treeList.IsCurrentRowEditing && (e.KeyData == Keys.Up || e.KeyData == Keys.Down || e.KeyData == Keys.Left || e.KeyData == Keys.Right))
                return false;

            return base.ProcessChildControlKey(e);
        }
    }

    /// <summary>
    /// Shared handler for both tree list variants. Virtual hooks such as OnEnter, OnEscape,
    /// OnInsert and the double-click methods are empty or minimal here and are overridden by the
    /// subclasses.
    /// </summary>
    public class OpTreeListBaseHandler : TreeListHandler
    {
        private OpTreeListBase _treeList;

        public OpTreeListBaseHandler(OpTreeListBase treeList) : base(treeList)
        {
            _treeList = null;
            _treeList = treeList;
        }

        public override void OnKeyDown(KeyEventArgs e)
        {
            // Every key starts out suppressed. Only the final else, reached when no predicate
            // matches, clears this. A matched key therefore loses its KeyPress even when its
            // branch changes nothing, for example Collapse on a filter node.
            e.SuppressKeyPress = true;

            // The predicates are tried top to bottom and the first match wins. The selection
            // checks also require CheckBoxMultiSelect; without it they fail and fall through to
            // later checks and finally to the else. For edit-serial the base runs first, then
            // OnAltEnter, and the method returns so the base is not called a second time.
            if (e.KeyData.IsEditSerial())
            {
                base.OnKeyDown(e);
                OnAltEnter(e);
                return;
            }
            else if (e.KeyData.IsEditItem())
                OnEnter(e);
            else if (e.KeyData.IsCollapseNode())
            {
                // Collapse works in steps: an expanded node collapses, and a collapsed node passes
                // focus to its parent. A root node that is already collapsed stays put. Filter
                // nodes are ignored.
                if (_treeList.FocusedNode != null && !_treeList.IsFilterNode(_treeList.FocusedNode))
                {
                    if (_treeList.FocusedNode.Expanded)
                    {
                        _treeList.FocusedNode.Expanded = false;
                    }
                    else
                    {
                        if (_treeList.FocusedNode.ParentNode != null)
                            _treeList.FocusedNode = _treeList.FocusedNode.ParentNode;
                    }
                }
            }
            else if (e.KeyData.IsExpandNode())
            {
                // Expand mirrors collapse: a collapsed node with children expands, and an already
                // expanded one passes focus to its first child. Leaf nodes and filter nodes are
                // ignored.
                if (_treeList.FocusedNode != null && !_treeList.IsFilterNode(_treeList.FocusedNode))
                {
                    if (_treeList.FocusedNode.HasChildren)
                    {
                        if (!_treeList.FocusedNode.Expanded)
                        {
                            _treeList.FocusedNode.Expanded = true;
                        }
                        else
                        {
                            _treeList.FocusedNode = _treeList.FocusedNode.FirstNode;
                        }
                    }
                }
            }
            else if (e.KeyData.IsDeleteItems())
                _treeList.RaiseDeleteSelectedItems();
            else if (e.KeyData.IsAddSerial())
                OnAltInsert(e);
            else if (e.KeyData.IsCloneItem())
                OnClone();
            else if (e.KeyData.IsAddItem())
                OnInsert(e);
            else if (e.KeyData.IsListRefresh())
                _treeList.RefreshData();
            else if (e.KeyData.IsCopyCell())
            {
                // The copy branches return without calling the base, so the base handler never
                // receives these keys.
                OnCopyCell(e);
                return;
            }
            else if (e.KeyData.IsCopyRow())
            {
                OnCopyNode(e);
                return;
            }
            else if (e.KeyData.IsCancel())
                OnEscape();
            else if (e.KeyData.IsSelectCurrent() && _treeList.OptionsSelection.CheckBoxMultiSelect)
            {
                // The select-current branch also returns before the base, unlike the other
                // selection branches, which fall through to it.
                OnSelect();
                return;
            }
            else if (e.KeyData.IsSelectAll() && _treeList.OptionsSelection.CheckBoxMultiSelect)
                OnSelectAll();
            else if (e.KeyData.IsInvertSelection() && _treeList.OptionsSelection.CheckBoxMultiSelect)
                OnInvertSelection();
            else if (e.KeyData.IsUnSelectAll() && _treeList.OptionsSelection.CheckBoxMultiSelect)
                OnUnselectAll();
            else if (e.KeyData.IsShiftSelectionStart() && _treeList.OptionsSelection.CheckBoxMultiSelect)
                OnShiftSelectionStart();
            else if (e.KeyData.IsSelectActiveList())
            {
                _treeList.Select();
                e.Handled = true;
            }
            else if (e.KeyData.IsFocusFirstVisibleFilter())
            {
                // The auto filter row is focused only when it is shown. Otherwise the key stays
                // suppressed and is still passed to the base.
                if (_treeList.OptionsView.ShowAutoFilterRow)
                {
                    _treeList.Select();
                    _treeList.FocusAutoFilterRow();
                    e.Handled = true;
                    return;
                }
            }
            else
                e.SuppressKeyPress = false;

            // Every branch that did not return reaches here, so the base receives the key with
            // whatever Handled and SuppressKeyPress values the branch left.
            base.OnKeyDown(e);
        }

        public override void OnKeyUp(KeyEventArgs e)
        {
            // This pairs with IsShiftSelectionStart in OnKeyDown. Key down turns on the
            // incremental-search flag, and key up turns it off. While the flag is on, OnSelect
            // uses ShiftSelect.
            if (e.KeyData.IsShiftSelectionEnd() && _treeList.OptionsSelection.CheckBoxMultiSelect)
                OnShiftSelectionEnd();

            base.OnKeyUp(e);
        }

        protected virtual void OnClone() => _treeList.RaiseCloneItem();

        public override void OnMouseDown(MouseEventArgs e)
        {
            Point pt = e.Location;
            TreeListHitTest tInfo = _treeList.ViewInfo.GetHitTest(pt);

            // A left click on a node is left for the base to focus. Other buttons, or any click on
            // the node check box, focus the hit node here first.
            if (tInfo.Node != null && (e.Button != MouseButtons.Left || tInfo.HitInfoType == HitInfoType.NodeCheckBox))
                _treeList.FocusedNode = tInfo.Node;

            // A hit on a column makes its visible index the focused cell index, whichever button
            // was pressed.
            if (tInfo.Column != null)
                _treeList.SetFocusedCellIndex(tInfo.Column.VisibleIndex);

            // Only in the Regular state does a right click show the popup menu over empty space,
            // or toggle expansion when it lands on a row indicator.
            if (e.Button == MouseButtons.Right && State == TreeListState.Regular)
            {
                TreeListHitInfo info = _treeList.CalcHitInfo(pt);

                if (info.HitInfoType == HitInfoType.Empty)
                    _treeList.ShowPopupMenu(pt);
                else if (info.HitInfoType == HitInfoType.RowIndicator)
                    info.Node.Expanded = !info.Node.Expanded;
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// Not an override, so it runs only when the control calls it. A left double-click on a
        /// real, non-filter node goes to OnNodeDoubleClick unless it hits the check box, the row
        /// indicator or the row footer. A left double-click on empty space in a list with no nodes
        /// goes to OnEmptyListDoubleClick.
        /// </summary>
        public virtual void OnMouseDoubleClick(MouseEventArgs e)
        {
            TreeListHitInfo info = _treeList.CalcHitInfo(e.Location);

            if (e.Button == MouseButtons.Left && info.Node != null &&
                !_treeList.IsFilterNode(info.Node) &&
                info.HitInfoType != HitInfoType.NodeCheckBox &&
                info.HitInfoType != HitInfoType.RowIndicator &&
                info.HitInfoType != HitInfoType.RowFooter)
            {
                OnNodeDoubleClick(info.Node, info.Column);
            }

            if (e.Button == MouseButtons.Left && info.HitInfoType == HitInfoType.Empty && _treeList.NodesCount == 0)
                OnEmptyListDoubleClick();
        }

        public override ToolTipControlInfo GetObjectTipInfo(Point point)
        {
            TreeListHitInfo info = _treeList.CalcHitInfo(point);
            OpTreeListColumn column = info.Column as OpTreeListColumn;
            OpTreeListNode node = info.Node as OpTreeListNode;

            // A column header with a non-empty ToolTip takes priority. Otherwise a cell asks its
            // node first and falls back to the base tip. Cell tips are shown immediately.
            if (column != null && info.HitInfoType == HitInfoType.Column && !string.IsNullOrEmpty(column.ToolTip))
                return new ToolTipControlInfo(column, column.ToolTip);

            ToolTipControlInfo result = null;

            if (node != null && info.HitInfoType == HitInfoType.Cell)
                result = node.GetObjectInfo(point);

            if (result == null)
                result = base.GetObjectTipInfo(point);

            if (info.HitInfoType == HitInfoType.Cell && result != null)
                result.ImmediateToolTip = true;

            return result;
        }

        /// <summary>
        /// These four states are replaced with custom ones. Every other state comes from the
        /// DevExpress base.
        /// </summary>
        protected override TreeListControlState CreateState(TreeListState state)
        {
            if (state == TreeListState.Regular)
                return new OpRegularState(this);

            if (state == TreeListState.Editing)
                return new OpEditingState(this);

            if (state == TreeListState.IncrementalSearch)
                return CreateIncrementalSearchState();

            if (state == TreeListState.ColumnPressed)
                return CreateColumnPressedState();

            return base.CreateState(state);
        }

        protected virtual void OnEscape()
        {
        }

        protected virtual void OnInsert(KeyEventArgs e)
        {
            // Handled is cleared first and set again only when adding is enabled, so a disabled
            // Insert stays unhandled. Holding Shift picks the InsertShiftKey cause.
            e.Handled = false;

            if (_treeList.AddingEnabled)
            {
                ListControlAddNewItemArgs args = new ListControlAddNewItemArgs(e.Shift ? ListControlAddCause.InsertShiftKey : ListControlAddCause.InsertKey);
                _treeList.RaiseAddNewItem(args);
                e.Handled = true;
            }
        }

        protected virtual void OnAltInsert(KeyEventArgs e)
        {
            // Works like OnInsert, but is gated by AddingSerialEnabled and raises a serial add
            // with the InsertAltKey cause.
            e.Handled = false;

            if (_treeList.AddingSerialEnabled)
            {
                ListControlAddSerialArgs args = new ListControlAddSerialArgs(ListControlAddSerialCause.InsertAltKey);
                _treeList.RaiseAddSerial(args);
                e.Handled = true;
            }
        }

        protected virtual void OnCopyCell(KeyEventArgs e)
        {
            _treeList.CopyCurrentCellToClipboard();
            e.Handled = true;
        }

        protected virtual void OnCopyNode(KeyEventArgs e)
        {
            _treeList.CopyCurrentNodeToClipboard();
            e.Handled = true;
        }

        protected virtual void OnNodeDoubleClick(TreeListNode node, TreeListColumn column)
            => _treeList.OnItemAccepted(node, ListControlAcceptCause.DoubleClick);

        protected virtual void OnEmptyListDoubleClick()
        {
        }

        protected virtual void OnEnter(KeyEventArgs e)
        {
            // The focused node is selected and accepted only when it exists, is not a filter node
            // and CanAcceptItem holds. Ctrl+Enter passes ControlEnterKey as the cause. Otherwise
            // Handled stays false.
            e.Handled = false;

            if (_treeList.FocusedNode != null && !_treeList.IsFilterNode(_treeList.FocusedNode) && _treeList.CanAcceptItem)
            {
                _treeList.SelectItem(_treeList.FocusedNode);
                _treeList.OnItemAccepted(e.Control ? ListControlAcceptCause.ControlEnterKey : ListControlAcceptCause.EnterKey);
                e.Handled = true;
            }
        }

        protected virtual void OnAltEnter(KeyEventArgs e)
        {
        }

        protected virtual void OnUnselectAll()
        {
            if (_treeList.OptionsMenu.AllowUnselectAll)
                _treeList.CheckBoxUnselectAll();
        }

        protected virtual void OnInvertSelection()
        {
            if (_treeList.OptionsMenu.AllowInvertSelection)
                _treeList.InvertSelection();
        }

        protected virtual void OnSelect()
        {
            // While the shift-selection flag is on, the focused node is shift-selected. Otherwise
            // it is added to the selection. The OptionsMenu permission gates both paths.
            if (_treeList.OptionsMenu.AllowSingleSelection)
            {
                if (_treeList.IsIncrementalSearchActive())
                    _treeList.ShiftSelect(_treeList.FocusedNode, false);
                else
                    _treeList.AddItemToSelection();
            }
        }

        protected virtual void OnSelectAll()
        {
            if (_treeList.OptionsMenu.AllowSelectAll)
                _treeList.CheckBoxSelectAll();
        }

        protected virtual void OnShiftSelectionStart() => _treeList.SetIncrementalSearchActive(true);

        protected virtual void OnShiftSelectionEnd() => _treeList.SetIncrementalSearchActive(false);

        /// <summary>
        /// Exposes the protected base SetControlState, so callers holding this handler, such as the
        /// custom state objects, can switch states.
        /// </summary>
        internal protected void SetControlStateCore(TreeListState state) => base.SetControlState(state);

        /// <summary>
        /// These two virtual factories are the only points where OpTreeListHandler substitutes its
        /// server-mode states.
        /// </summary>
        protected virtual IncrementalSearchState CreateIncrementalSearchState() => new OpIncrementalSearchState(this);

        protected virtual ColumnPressedState CreateColumnPressedState() => new OpColumnPressedState(this);
    }
}
