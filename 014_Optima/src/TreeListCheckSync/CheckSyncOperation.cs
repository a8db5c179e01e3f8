/*
 * Keeps a check-box tree list in step with the key-based selection set held by the
 * CheckedTreeListSelector base, using an ITreeListAdapter to expand keys and look up ancestors.
 * Checking or unchecking nodes adds or removes their keys and their ancestors' keys. The effect is
 * flipped in inverted selection mode, where a key in the set means unchecked. When a node expands,
 * its children's check boxes are set from the set, not from their current state.
 */
namespace TreeListCheckSync
{
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;
    using Optima.Common.View.WinForms.Controls.TreeLists;
    using SelectionModel;
    using TreeListCheckBase;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;

    internal class CheckSyncOperation : CheckedTreeListSelector
    {
        private ITreeListAdapter handler;

        public CheckSyncOperation(OpTreeListBase tl, TreeListNodeCheckMode checkMode, ITreeListAdapter handler) : base(tl, checkMode, handler)
        {
            this.handler = null;
            this.handler = handler;
            // Without this subscription, children shown by expanding a node would keep whatever
            // check state they had rather than reflect the selection set.
            tl.AfterExpand += new NodeEventHandler(this.ExpandedNode);
        }

        protected override object[] CollectCheckedItems()
        {
            // The adapter turns the stored keys into the final item list, taking the inversion
            // flag into account.
            return this.handler.ExpandKeys(base.selectedItems, base.InvertedSelectionMode);
        }

        protected override void CheckNodesRecursive(TreeListNodes nodes, bool checkHierarchy)
        {
            // Node and ancestor keys are recorded only for this level when checkHierarchy is set,
            // and the base call always receives false.
            if (checkHierarchy)
            {
                foreach (TreeListNode node1 in nodes)
                {
                    OpTreeListNode node = node1 as OpTreeListNode;
                    object key = node.Key;
                    IList list = this.handler.GetAncestors(key);
                    // In inverted mode the set lists unchecked items, so checking takes keys out
                    // of it.
                    if (base.InvertedSelectionMode)
                    {
                        base.RemoveFromSelectedItems(key);
                        base.RemoveItemsFromSelection(list);
                    }
                    else
                    {
                        base.AddToSelectedItems(key);
                        base.AddItemsToSelection(list);
                    }
                }
            }
            base.CheckNodesRecursive(nodes, false);
        }

        protected override void UncheckNodesRecursive(TreeListNodes nodes, bool checkHierarchy)
        {
            if (checkHierarchy)
            {
                foreach (TreeListNode node1 in nodes)
                {
                    OpTreeListNode node = node1 as OpTreeListNode;
                    object key = node.Key;
                    IList list = this.handler.GetAncestors(key);
                    // Mirrors the check path: unchecking adds to the set in inverted mode and
                    // removes from it otherwise.
                    if (base.InvertedSelectionMode)
                    {
                        base.AddToSelectedItems(key);
                        base.AddItemsToSelection(list);
                    }
                    else
                    {
                        base.RemoveFromSelectedItems(key);
                        base.RemoveItemsFromSelection(list);
                    }
                }
            }
            base.UncheckNodesRecursive(nodes, false);
        }

        protected override void CascadeNodeCheck(TreeListNode node)
        {
            OpTreeListNode node2 = node as OpTreeListNode;
            IList keyStateHierarchyCells = this.handler.GetAncestors(node2.Key);
            // Only the ancestors' keys change here, not the node's own key. Its children then
            // follow the node's new state through the recursive calls with checkHierarchy false.
            if (node.CheckState == CheckState.Unchecked)
            {
                if (base.InvertedSelectionMode)
                {
                    base.AddItemsToSelection(keyStateHierarchyCells);
                }
                else
                {
                    base.RemoveItemsFromSelection(keyStateHierarchyCells);
                }
                this.UncheckNodesRecursive(node.Nodes, false);
            }
            else
            {
                if (base.InvertedSelectionMode)
                {
                    base.RemoveItemsFromSelection(keyStateHierarchyCells);
                }
                else
                {
                    base.AddItemsToSelection(keyStateHierarchyCells);
                }
                this.CheckNodesRecursive(node.Nodes, false);
            }
        }

        protected override object GetNodeKey(TreeListNode node)
        {
            // Nodes of any other type give a null key rather than failing a cast.
            if (node is OpTreeListNode)
            {
                return ((OpTreeListNode) node).Key;
            }
            return null;
        }

        private void ExpandedNode(object sender, NodeEventArgs e)
        {
            OpTreeListNode node = e.Node as OpTreeListNode;
            if (this.ShouldCheckNode(node))
            {
                this.CheckChildrenBaseOnParent(node);
            }
        }

        private void CheckChildrenBaseOnParent(OpTreeListNode node)
        {
            foreach (TreeListNode node1 in node.Nodes)
            {
                object key = ((OpTreeListNode) node1).Key;
                // Worked example: in normal mode a key in the set gives true ^ false, so the box
                // is checked. In inverted mode a key in the set gives true ^ true, so the box is
                // unchecked, and an absent key leaves it checked.
                node1.Checked = base.selectedItems.Contains(key) ^ base.InvertedSelectionMode;
            }
        }

        private bool ShouldCheckNode(OpTreeListNode node)
        {
            // Standard and Custom modes leave child check boxes to other code, and nodes without a
            // key (not bound to the server-mode source) are skipped.
            return (((this.GetCheckMode() != TreeListNodeCheckMode.Standard) && (this.GetCheckMode() != TreeListNodeCheckMode.Custom)) && node != null && node.Key != null);
        }
    }
}
