/*
 * Tracks the checkbox selection of an OpTreeListBase as a list of node keys. In inverted mode the
 * list holds the keys left out, so select-all is just an empty list. Public operations wrap node
 * changes in BeginUpdate and BeginSelectionChange pairs, then keep the key list, the node check
 * states and the parent states in step for the configured check mode. SaveSelection records focus,
 * top row and column, and RestoreSelection puts them back together with the stored keys and
 * expanded keys. Handlers for expand and collapse keep expandedKeys current so it can be replayed
 * after a reload.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Linq;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using Priteno.Common;
using DevExpress.XtraTreeList.Nodes.Operations;
using Priteno.Common.View.WinForms.Controls.TreeLists;
using TreeSelectionInfo = Optima.Common.View.Common.TreeSelectionInfo;
using DevExpress.XtraTreeList.Data;

using OpTreeListBase = Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase;
using OpTreeListNode = Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListNode;
using TreeListNodeCheckMode = Optima.Common.View.WinForms.Controls.TreeLists.TreeListNodeCheckMode;
using TreeListRestoreSelectionOperation = Optima.Common.View.WinForms.Controls.TreeLists.Operations.TreeListRestoreSelectionOperation;
using TreeListRestoreLayoutOperation = Optima.Common.View.WinForms.Controls.TreeLists.TreeListRestoreLayoutOperation;
namespace TreeListChecking
{
    internal class SelectionManager : TreeSelection.ITreeSelectionView
    {
        public SelectionManager(OpTreeListBase treeList, TreeListNodeCheckMode checkMode)
        {
            this.treeList = treeList;
            this.checkMode = checkMode;

            // The check handlers are wired only for multi-select checkboxes, while expand and
            // collapse tracking is always wired.
            if (treeList.OptionsSelection.CheckBoxMultiSelect)
            {
                treeList.BeforeCheckNode += new CheckNodeEventHandler(OnBeforeCheckNode);
                treeList.AfterCheckNode += new NodeEventHandler(OnAfterCheckNode);
            }

            treeList.AfterExpand += new NodeEventHandler(OnAfterExpand);
            treeList.AfterCollapse += new NodeEventHandler(OnAfterCollapse);
        }

        /// <summary>
        /// OptionsSelection.CheckBoxAllowSelectInvisibleNodes: nodes hidden by the filter stay selectable, so they
        /// count among all nodes (as they do while the selection is locked).
        /// </summary>
        public void SetAllowSelectInvisibleNodes(bool allow)
        {
            allowSelectInvisibleNodes = allow;
        }

        public bool GetSelectionLocked()
        {
            return selectionLocked;
        }

        public void SetSelectionLocked(bool locked)
        {
            // Locking only sets the flag. Unlocking replays the stored layout so the nodes match
            // the keys kept while locked.
            if (locked != selectionLocked)
            {
                selectionLocked = locked;

                if (!selectionLocked)
                {
                    RestoreSelection(true, true);
                }
            }
        }

        public bool HasSelectedItems
        {
            get
            {
                // In inverted mode the list holds excluded keys. With 10 nodes and 10 keys nothing
                // is selected, and with 9 keys one node is.
                return (invertedMode && selectedItems.Count < GetTotalNodesCount()) ||
                    (!invertedMode && selectedItems.Count > 0);
            }
        }

        public int SelectedItemsCount
        {
            get
            {
                // Example: inverted, 10 nodes and 3 excluded keys gives 7.
                return invertedMode ? GetTotalNodesCount() - selectedItems.Count : selectedItems.Count;
            }
        }

        public bool InvertedSelectionMode
        {
            get { return invertedMode; }
        }

        /// <summary>
        /// The option is ignored. The result comes from walking the nodes, not from the key list.
        /// </summary>
        public virtual object[] GetSelectedItems(bool option)
        {
            return CollectCheckedItems();
        }

        public void Select(TreeListNode node)
        {
            BeginSelectionBatch();

            // Passing true flips the node's current check before recording it, then cascades to
            // children and updates parents.
            ApplyNodeSelection(node, true);

            EndSelectionBatch();
        }

        public void SelectNodes(List<TreeListNode> selectedNodes)
        {
            treeList.BeginUpdate();
            BeginSelectionBatch();
            selectedNodes.ForEach(SelectNodeAction);
            EndSelectionBatch();
            treeList.EndUpdate();
        }

        public void UnselectNodes(List<TreeListNode> unselectedNodes)
        {
            treeList.BeginUpdate();
            BeginSelectionBatch();
            unselectedNodes.ForEach(UnselectNodeAction);
            EndSelectionBatch();
            treeList.EndUpdate();
        }

        public void SelectAll()
        {
            treeList.BeginUpdate();
            BeginSelectionBatch();

            // An inverted, empty list means every node is selected. Nodes are checked without
            // touching the list, since it must stay empty.
            invertedMode = true;
            selectedItems.Clear();
            CheckNodesRecursive(treeList.Nodes, false);

            EndSelectionBatch();
            treeList.EndUpdate();
        }

        public void UnselectAll()
        {
            treeList.BeginUpdate();
            BeginSelectionBatch();

            invertedMode = false;
            selectedItems.Clear();
            UncheckNodesRecursive(treeList.Nodes, false);

            EndSelectionBatch();
            treeList.EndUpdate();
        }

        public void ResetSelection()
        {
            treeList.BeginUpdate();
            BeginSelectionBatch();

            // Flipping the mode and every check keeps the keys valid. A key that marked a checked
            // node in normal mode now marks the same node, unchecked, in inverted mode.
            invertedMode = !invertedMode;
            ToggleNodesCheck(treeList.Nodes);

            EndSelectionBatch();
            treeList.EndUpdate();
        }

        public virtual void SaveSelection()
        {
            focusedKey = null;
            topVisibleIndex = -1;
            focusedIndex = -1;
            savedColumn = null;

            // It is near impossible to track actual focus changing using GotFocus, FocusedNodeChanged etc
            // events in tree list since during data bindings they arrive in order that is hardly predictable.
            // But we are sure that our FocusedNodeIsDirty property will be up-to-date always.
            if (!treeList.FocusedNodeIsDirty && treeList.FocusedNode != null)
            {
                focusedKey = GetNodeKey(treeList.FocusedNode);
                focusedIndex = treeList.GetVisibleIndexByNode(treeList.FocusedNode);
            }

            topVisibleIndex = treeList.TopVisibleNodeIndex;
            savedColumn = treeList.FocusedColumn;
        }

        public void RestoreSelection(bool keepInvertedMode, bool restoreTopIndex)
        {
            // Three paths: a full layout restore when keys, inverted mode or expanded keys exist;
            // focus by key alone; or only the saved visible index.
            if (HasLayoutToRestore())
            {
                treeList.BeginUpdate();
                BeginSelectionBatch();
                BeginTreeUpdate();

                var operation = new TreeListRestoreLayoutOperation(
                    treeList, selectedItems, invertedMode, keepInvertedMode, focusedKey, expandedKeys);
                treeList.NodesIterator.DoOperation(operation);

                // -1 means nothing was saved. The top row is set before focus so that focusing can
                // still scroll a node into view.
                if (restoreTopIndex && topVisibleIndex != -1)
                {
                    treeList.TopVisibleNodeIndex = topVisibleIndex;
                }

                if (operation.RestoredFocusedNode != null)
                {
                    treeList.FocusedNode = operation.RestoredFocusedNode;
                }
                else
                {
                    // When the saved key no longer resolves to a node, the previously saved
                    // visible position is focused instead.
                    if (focusedIndex != -1)
                    {
                        treeList.FocusedVisibleIndex = focusedIndex;
                    }
                }

                // The column is applied once and then forgotten, so a later restore without a new
                // save will not force it back.
                if (treeList.FocusedColumn == null && savedColumn != null)
                {
                    treeList.FocusedColumn = savedColumn;
                    savedColumn = null;
                }

                // The tree update is closed before the key list is rebuilt from the operation's
                // results.
                EndTreeUpdate();

                // While locked, the stored keys are kept as they are, so the nodes follow the list
                // rather than the list following the nodes.
                if (!GetSelectionLocked())
                {
                    if (!keepInvertedMode)
                        invertedMode = false;
                    selectedItems.Clear();
                    selectedItems.AddRange(operation.RestoredSelection);
                }

                // Expanded keys are replaced by those the operation reports, dropping any keys it
                // does not return.
                expandedKeys.Clear();
                expandedKeys.AddRange(operation.RestoredOpenNodes);

                // Clearing the focused key means the next restore focuses by key only after a new
                // SaveSelection. The index and top row stay stored.
                focusedKey = null;

                EndSelectionBatch();
                treeList.EndUpdate();
            }
            else if (HasFocusedKey())
            {
                treeList.BeginUpdate();
                if (restoreTopIndex && topVisibleIndex != -1)
                {
                    treeList.TopVisibleNodeIndex = topVisibleIndex;
                }

                bool itemFound = false;

                if (focusedKey != null)
                {
                    // Falls back to the saved visible index when no row has this key.
                    itemFound = treeList.SetCurrentItemByKey(focusedKey);
                }

                if (!itemFound)
                {
                    if (focusedIndex != -1)
                    {
                        treeList.FocusedVisibleIndex = focusedIndex;
                    }
                }

                if (treeList.FocusedColumn == null && savedColumn != null)
                {
                    treeList.FocusedColumn = savedColumn;
                    savedColumn = null;
                }

                treeList.EndUpdate();
            }
            else
            {
                treeList.BeginUpdate();

                if (focusedIndex != -1)
                {
                    treeList.FocusedVisibleIndex = focusedIndex;
                }

                if (treeList.FocusedColumn == null && savedColumn != null)
                {
                    treeList.FocusedColumn = savedColumn;
                    savedColumn = null;
                }

                treeList.EndUpdate();
            }
        }

        public virtual TreeSelectionInfo GetSelectionInfo()
        {
            if (selectedItems.Count == 0)
            {
                // Inverted with no exclusions means everything is selected. That is reported as no
                // plain keys, the top-level node keys as the second array, and the flag set.
                if (invertedMode)
                {
                    List<object> lisnodes = new List<object>();
                    foreach (TreeListNode primaryNode in treeList.Nodes)
                    {
                        var nodeKey = treeList.GetNodeKey(primaryNode);
                        lisnodes.Add(nodeKey);
                    }
                    return new TreeSelectionInfo(new object[] { }, lisnodes.ToArray(), true);
                }
                else
                {
                    return TreeSelectionInfo.Empty;
                }
            }
            else
            {
                // The checked and fully checked key arrays are both taken from one walk over the
                // nodes.
                var operation = new CheckedKeysCollector(treeList);
                treeList.NodesIterator.DoOperation(operation);
                return new TreeSelectionInfo(
                    operation.CheckedKeys().ToArray(),
                    operation.FullyCheckedKeys().ToArray(), invertedMode);
            }
        }

        public virtual void RestoreSelection(TreeSelectionInfo selectionInfo)
        {
            BeginSelectionBatch();
            BeginTreeUpdate();
            // The incoming mode is adopted first so the operation and the key list agree on what
            // the keys mean.
            invertedMode = selectionInfo.InvertedMode;

            var operation = new TreeListRestoreSelectionOperation(treeList, selectionInfo);
            treeList.NodesIterator.DoOperation(operation);

            EndTreeUpdate();

            selectedItems.Clear();
            selectedItems.AddRange(operation.RestoredSelection);

            // When more than half the visible nodes are listed, the mode is flipped to keep the
            // list short. Example: 10 nodes and 6 keys gives 6 > 5, so the list becomes the 4
            // other keys. 5 keys does not flip.
            if (selectedItems.Count > treeList.NodesCount / 2)
            {
                invertedMode = !invertedMode;
                // This runs without clearing the list first. The old keys are exactly the nodes
                // that are now checked, so the inverted-mode sync removes them and adds the
                // unchecked ones.
                SyncNodesToSelection(treeList.Nodes);
            }

            EndSelectionBatch();
        }

        public object[] GetExpandedKeys()
        {
            return expandedKeys.ToArray();
        }

        public void RestoreExpandedKeys(object[] expandedNodes)
        {
            // An empty array does nothing. Otherwise the restored keys are appended, and existing
            // entries are kept.
            if (expandedNodes.Length != 0)
            {
                treeList.BeginUpdate();
                var operation = new TreeListRestoreExpandedNodesOperation(treeList, expandedNodes);
                treeList.NodesIterator.DoOperation(operation);
                expandedKeys.AddRange(operation.RestoredExpandedNodes);
                treeList.EndUpdate();
            }
        }

        /// <summary>
        /// Returns the raw list, which holds the excluded keys when in inverted mode.
        /// </summary>
        internal object[] GetSelectedKeys()
        {
            return selectedItems.ToArray();
        }

        /// <summary>
        /// Raw list length, unlike SelectedItemsCount, which accounts for inverted mode.
        /// </summary>
        internal int GetSelectedCount()
        {
            return selectedItems.Count;
        }

        protected OpTreeListBase TreeList
        {
            get { return treeList; }
        }

        protected TreeListNodeCheckMode GetCheckMode()
        {
            return checkMode;
        }

        protected virtual object GetNodeKey(TreeListNode node)
        {
            return treeList.GetNodeKey(node);
        }

        protected virtual void BeginTreeUpdate()
        {
            treeList.BeginUpdate();
        }

        protected virtual void EndTreeUpdate()
        {
            treeList.EndUpdate();

            // Recomputes the view info when it is still invalid after EndUpdate, so that what
            // follows sees the current layout.
            if (!treeList.ViewInfo.IsValid)
            {
                treeList.ViewInfo.CalcViewInfo();
            }
        }

        /// <summary>
        /// Children are handled before their parent. Passing false leaves the key list alone, as
        /// SelectAll needs.
        /// </summary>
        protected virtual void CheckNodesRecursive(TreeListNodes root, bool updateSelection)
        {
            if (root != null)
                foreach (TreeListNode node in root)
                {
                    CheckNodesRecursive(node.Nodes, updateSelection);
                    node.Checked = true;

                    if (updateSelection)
                    {
                        UpdateNodeSelection(node, false);
                    }
                }
        }

        protected virtual void UncheckNodesRecursive(TreeListNodes root, bool updateSelection)
        {
            if (root != null)
                foreach (TreeListNode node in root)
                {
                    UncheckNodesRecursive(node.Nodes, updateSelection);
                    node.Checked = false;

                    if (updateSelection)
                    {
                        UpdateNodeSelection(node, false);
                    }
                }
        }

        protected void ToggleNodesCheck(TreeListNodes root)
        {
            if (root != null)
                foreach (TreeListNode node in root)
                {
                    // Children are toggled first so that a parent recomputed from them sees their
                    // new states.
                    ToggleNodesCheck(node.Nodes);

                    if (checkMode != TreeListNodeCheckMode.Standard &&
                        checkMode != TreeListNodeCheckMode.Custom)
                    {
                        // In cascade modes a parent is derived from its children rather than
                        // flipped, while a leaf flips between checked and unchecked. An
                        // indeterminate leaf becomes checked.
                        if (node.Nodes.Count > 0)
                        {
                            UpdateNodeCheckFromChildren(node);
                        }
                        else
                        {
                            node.CheckState = node.CheckState == CheckState.Checked
                                ? CheckState.Unchecked : CheckState.Checked;
                        }
                        UpdateSelectedKey(node);
                    }
                    else
                    {
                        node.Checked = !node.Checked;
                    }
                }
        }

        protected void SyncNodesToSelection(TreeListNodes root)
        {
            if (root == null) return;
            foreach (TreeListNode node in root)
            {
                SyncNodesToSelection(node.Nodes);
                UpdateSelectedKey(node, false);
            }
        }

        protected internal void SelectNodeInternal(TreeListNode node)
        {
            // Ignored while any selection batch is open, so it does not re-enter an operation
            // already in progress.
            if (!IsSelectionChanging())
            {
                BeginSelectionBatch();
                ApplyNodeSelection(node, false);
                EndSelectionBatch();
            }
        }

        protected void OnAfterCheckNode(object sender, NodeEventArgs e)
        { }

        protected void OnBeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            if (e.State == CheckState.Indeterminate)
            {
                // A click never lands on indeterminate. From checked or indeterminate it goes to
                // unchecked, and from unchecked it goes to checked.
                e.State = e.PrevState != CheckState.Unchecked ? CheckState.Unchecked : CheckState.Checked;
            }

            e.CanCheck = CanCheckNode(e.Node, e.State);
        }

        protected bool CanCheckNode(TreeListNode node, CheckState newState)
        {
            // In the root-only mode any node with a parent is refused.
            if (checkMode == TreeListNodeCheckMode.CascadeCheckRootNodesOnly && node.ParentNode != null)
            {
                return false;
            }
            else if (checkMode == TreeListNodeCheckMode.Custom)
            {
                // In Custom mode the node is treated as an OpTreeListNode and its own availability
                // decides.
                var opNode = node as OpTreeListNode;
                return opNode.GetAvailable();
            }
            else
                return true;
        }

        protected void ApplyNodeSelection(TreeListNode node, bool changeState)
        {
            // The order matters: record this node, push its state down to its children, then
            // recompute its ancestors from the result.
            UpdateNodeSelection(node, changeState);

            if (IsCascadeMode())
            {
                CascadeNodeCheck(node);
            }

            if (ShouldUpdateParents(node))
            {
                UpdateParentChecks(node);
            }
        }

        protected void SelectNodeAction(TreeListNode node)
        {
            node.Checked = true;
            ApplyNodeSelection(node, false);
        }

        protected void UnselectNodeAction(TreeListNode node)
        {
            node.Checked = false;
            ApplyNodeSelection(node, false);
        }

        protected void UpdateNodeSelection(TreeListNode node, bool changeState)
        {
            if (node != null)
            {
                if (changeState)
                {
                    node.Checked = !node.Checked;
                }

                // Only Checked counts as selected. An indeterminate node is removed from the list
                // in normal mode and added in inverted mode.
                if (!invertedMode)
                {
                    if (node.CheckState == CheckState.Checked)
                    {
                        AddNodeToSelection(node);
                    }
                    else
                    {
                        RemoveNodeFromSelection(node);
                    }
                }
                else
                {
                    if (node.CheckState == CheckState.Checked)
                    {
                        RemoveNodeFromSelection(node);
                    }
                    else
                    {
                        AddNodeToSelection(node);
                    }
                }
            }
        }

        protected void AddNodeToSelection(TreeListNode node)
        {
            var key = GetNodeKey(node);
            AddToSelectedItems(key);
        }

        protected void RemoveNodeFromSelection(TreeListNode node)
        {
            var key = GetNodeKey(node);
            RemoveFromSelectedItems(key);
        }

        protected void AddToSelectedItems(object key)
        {
            // Null keys are skipped and no key is stored twice.
            if (key != null && !selectedItems.Contains(key))
            {
                selectedItems.Add(key);
            }
        }

        protected void RemoveFromSelectedItems(object key)
        {
            if (key != null && selectedItems.Contains(key))
            {
                selectedItems.Remove(key);
            }
        }

        protected void RemoveItemsFromSelection(IList items)
        {
            foreach (var item in items)
            {
                if (selectedItems.Contains(item))
                {
                    selectedItems.Remove(item);
                }
            }
        }

        protected void AddItemsToSelection(IList items)
        {
            foreach (var item in items)
            {
                if (!selectedItems.Contains(item))
                {
                    selectedItems.Add(item);
                }
            }
        }

        protected virtual void CascadeNodeCheck(TreeListNode node)
        {
            // Unchecked clears every descendant. Checked or indeterminate checks them all,
            // updating the list for each one.
            if (node.CheckState == CheckState.Unchecked)
            {
                UncheckNodesRecursive(node.Nodes, true);
            }
            else
            {
                CheckNodesRecursive(node.Nodes, true);
            }
        }

        protected void BeginSelectionBatch()
        {
            treeList.BeginSelectionChange();
        }

        protected void EndSelectionBatch()
        {
            treeList.EndSelectionChange();
        }

        protected bool IsSelectionChanging()
        {
            return treeList.IsSelectionChanging;
        }

        protected virtual object[] CollectCheckedItems()
        {
            var operation = new CheckedKeyCollection.CheckedKeyCollector(treeList);
            treeList.NodesIterator.DoOperation(operation);
            return operation.GetCheckedKeys();
        }

        protected internal IList<TreeListNode> CollectCheckedNodes()
        {
            var operation = new CheckedNodeCollection.CheckedNodeCollector(treeList);
            treeList.NodesIterator.DoOperation(operation);
            return operation.GetCheckedNodes();
        }

        private void UpdateParentChecks(TreeListNode node)
        {
            // Walks up to the root, recomputing each ancestor in turn from its children.
            if (node.ParentNode != null)
            {
                UpdateNodeCheckFromChildren(node.ParentNode);
                UpdateParentChecks(node.ParentNode);
            }
        }

        private void UpdateNodeCheckFromChildren(TreeListNode node)
        {
            // A node with no children keeps this true and ends up Checked.
            var nodesChecked = true;
            var atLeastOneNodeChecked = false;

            foreach (TreeListNode item in node.Nodes)
            {
                nodesChecked = nodesChecked && item.CheckState == CheckState.Checked;
                atLeastOneNodeChecked = atLeastOneNodeChecked || item.CheckState != CheckState.Unchecked;
            }

            // Example with children Checked and Unchecked: the auto-check-parent mode gives
            // Checked, the indeterminate mode gives Indeterminate, and any other mode gives
            // Unchecked. All children Checked gives Checked in every mode.
            node.CheckState = 
                (nodesChecked || (
                checkMode == TreeListNodeCheckMode.CascadeCheckWithAutoCheckParent & atLeastOneNodeChecked)
                ? CheckState.Checked :
                    (checkMode == TreeListNodeCheckMode.CascadeCheckWithIndeterminateState & atLeastOneNodeChecked) ?
                        CheckState.Indeterminate : CheckState.Unchecked);

            UpdateNodeSelection(node, false);
        }

        protected void UpdateSelectedKey(TreeListNode node, bool checkExisting = true)
        {
            var nodeKey = GetNodeKey(node);
            // Inverted mode lists only Unchecked nodes, and normal mode only Checked ones. With
            // checkExisting false the Contains test is skipped.
            if (invertedMode)
            {
                if (node.CheckState == CheckState.Unchecked)
                {
                    if (!checkExisting || !selectedItems.Contains(nodeKey))
                        selectedItems.Add(nodeKey);
                }
                else
                {
                    if (!checkExisting || selectedItems.Contains(nodeKey))
                        selectedItems.Remove(nodeKey);
                }
            }
            else
            {
                if (node.CheckState == CheckState.Checked)
                {
                    if (!checkExisting || !selectedItems.Contains(nodeKey))
                        selectedItems.Add(nodeKey);
                }
                else
                {
                    if (!checkExisting || selectedItems.Contains(nodeKey))
                        selectedItems.Remove(nodeKey);
                }
            }
        }

        private void OnAfterCollapse(object sender, NodeEventArgs e)
        {
            // Expanded keys are tracked only when the tree remembers expansion. Null keys are
            // skipped, and no key is added twice.
            if (treeList.RememberExpandedNodes)
            {
                var nodeKey = GetNodeKey(e.Node);
                if (nodeKey != null && expandedKeys.Contains(nodeKey))
                {
                    expandedKeys.Remove(nodeKey);
                }
            }
        }

        private void OnAfterExpand(object sender, NodeEventArgs e)
        {
            if (treeList.RememberExpandedNodes)
            {
                var nodeKey = GetNodeKey(e.Node);
                if (nodeKey != null && !expandedKeys.Contains(nodeKey))
                {
                    expandedKeys.Add(nodeKey);
                }
            }
        }

        private bool ShouldUpdateParents(TreeListNode node)
        {
            // Root nodes, the standard modes and Custom never recompute parents.
            // StandardWithAutoCheckChildren still cascades down but not up.
            return node.ParentNode != null && checkMode != TreeListNodeCheckMode.Standard &&
                checkMode != TreeListNodeCheckMode.StandardWithAutoCheckChildren &&
                checkMode != TreeListNodeCheckMode.Custom;
        }
        private bool IsCascadeMode() => checkMode != TreeListNodeCheckMode.Standard &&
                checkMode != TreeListNodeCheckMode.Custom;

        private bool HasLayoutToRestore()
        {
            // Inverted mode counts even with an empty list, because that stands for everything
            // selected.
            return (selectedItems != null && selectedItems.Count > 0) || invertedMode ||
                (expandedKeys != null && expandedKeys.Count > 0);
        }

        private bool HasFocusedKey()
        {
            return focusedKey != null;
        }

        private int GetTotalNodesCount()
        {
            // While locked, or when invisible nodes may be selected, counts include filtered-out
            // nodes, because the stored keys can refer to rows that are hidden.
            return GetSelectionLocked() || allowSelectInvisibleNodes ? treeList.UnfilteredNodesCount : treeList.NodesCount;
        }

        private OpTreeListBase treeList;
        private TreeListNodeCheckMode checkMode = TreeListNodeCheckMode.Standard;
        private bool invertedMode = false;
        /// <summary>
        /// The node keys that are selected, or the excluded ones when invertedMode is set. Keeps no
        /// nulls or duplicates when filled through AddToSelectedItems.
        /// </summary>
        protected List<object> selectedItems = new List<object>();
        protected List<object> expandedKeys = new List<object>();
        protected object focusedKey = null;
        /// <summary>
        /// -1 marks nothing saved for this and focusedIndex, and RestoreSelection then leaves those
        /// settings alone.
        /// </summary>
        protected int topVisibleIndex = -1;
        protected int focusedIndex = -1;
        protected TreeListColumn savedColumn = null;
        private bool selectionLocked = false;
        private bool allowSelectInvisibleNodes = false;
    }
}
