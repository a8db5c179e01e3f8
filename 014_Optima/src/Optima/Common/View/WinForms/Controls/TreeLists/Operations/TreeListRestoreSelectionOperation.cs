/*
 * Re-checks tree nodes from a TreeSelectionInfo and builds RestoredSelection, the keys that count
 * as selected after restoring. A parent key checks the node and all its descendants and skips its
 * children in the walk; a single key checks only that node. In normal mode RestoredSelection gets
 * the matched keys, plus every descendant's key for parent keys. In inverted mode it instead gets
 * the keys of visited nodes that match neither list, while matched nodes are still checked.
 */
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.View.Common;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Operations
{
    /// <summary>
    /// Operacja odtwarza wcześniej zebrany proces zaznaczeń w drzewie aplikacji
    /// </summary>
    public class TreeListRestoreSelectionOperation : TreeListOperation
    {
        private readonly List<object> _ParentKeysToRestore;
        private readonly List<object> _SingleKeysToRestore;
        private readonly bool _InvertedMode;
        private readonly List<object> _RestoredSelection;
        private readonly OpTreeListBase _TreeList;

        private bool _NeedsToVisitChildren;

        public TreeListRestoreSelectionOperation(OpTreeListBase treeList, TreeSelectionInfo selectionInfo)
        {
            _RestoredSelection = new List<object>();
            _TreeList = null;
            _NeedsToVisitChildren = true;

            _TreeList = treeList;
            _ParentKeysToRestore = new List<object>((object[])selectionInfo.SelectedParentKeys);
            _SingleKeysToRestore = new List<object>((object[])selectionInfo.SelectedSingleKeys);
            _InvertedMode = selectionInfo.InvertedMode;
        }

        public IList<object> RestoredSelection
        {
            get { return _RestoredSelection; }
        }

        /// <summary>
        /// In inverted mode the walk never stops early, because every unmatched node must be added.
        /// Otherwise it ends once both key lists are used up.
        /// </summary>
        public override bool CanContinueIteration(TreeListNode node)
        {
            return ((_InvertedMode == true || _ParentKeysToRestore.Count > 0) || _SingleKeysToRestore.Count > 0);
        }

        /// <summary>
        /// Example in inverted mode, with parent key A over a tree A(A1, A2), B: A, A1 and A2 are
        /// checked, A's children are not visited, and RestoredSelection ends as [B].
        /// </summary>
        public override void Execute(TreeListNode node)
        {
            _NeedsToVisitChildren = true;
            object key = _TreeList.GetNodeKey(node);
            if (_ParentKeysToRestore.Contains(key) == true)
            {
                _NeedsToVisitChildren = false;
                _ParentKeysToRestore.Remove(key);
                node.Checked = true;
                if (_InvertedMode == false)
                    _RestoredSelection.Add(key);
                CheckChildNodes(node, _InvertedMode == false);
            }
            else if (_SingleKeysToRestore.Contains(key) == true)
            {
                _SingleKeysToRestore.Remove(key);
                node.Checked = true;
                if (_InvertedMode == false)
                    _RestoredSelection.Add(key);
            }
            else if (_InvertedMode == true)
            {
                _RestoredSelection.Add(key);
            }
        }

        public override bool NeedsVisitChildren(TreeListNode node)
        {
            return node.HasChildren == true && _NeedsToVisitChildren == true;
        }

        /// <summary>
        /// Recurses over the whole subtree below nodeToCheck and checks each node whether or not it
        /// is expanded.
        /// </summary>
        private void CheckChildNodes(TreeListNode nodeToCheck, bool addToRestored)
        {
            foreach (TreeListNode child in nodeToCheck.Nodes)
            {
                child.Checked = true;
                if (addToRestored == true)
                {
                    object key = _TreeList.GetNodeKey(child);
                    _RestoredSelection.Add(key);
                }
                CheckChildNodes(child, addToRestored);
            }
        }
    }
}
