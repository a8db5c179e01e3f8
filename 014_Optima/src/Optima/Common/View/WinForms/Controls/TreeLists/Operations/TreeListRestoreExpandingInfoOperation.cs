/*
 * Reopens nodes from a list of parent keys and a list of single keys, looking up each visited node
 * with the list's GetNodeKey. A parent key expands the node's whole subtree with ExpandAll and
 * skips its children. A single key expands just that node, and the walk continues below it. Each
 * matched key is removed, so it is applied only once, and CanContinueIteration ends the walk when
 * both lists are empty.
 */
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.Nodes;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Operations
{
    /// <summary>
    /// Operacja odtwarza stan rozwiniętych wierszy
    /// </summary>
    public class TreeListRestoreExpandingInfoOperation : TreeListOperation
    {
        private List<object> _ExpandedParentKeys;
        private List<object> _ExpandedSingleKeys;

        private OpTreeListBase _TreeList;
        private bool _NeedsToVisitChildren;

        public TreeListRestoreExpandingInfoOperation(OpTreeListBase treeList, object[] expandedParentKeys, object[] expandedSingleKeys)
        {
            _TreeList = null;
            _NeedsToVisitChildren = true;

            this._TreeList = treeList;
            this._ExpandedParentKeys = new List<object>(expandedParentKeys);
            this._ExpandedSingleKeys = new List<object>(expandedSingleKeys);
        }

        public override void Execute(TreeListNode node)
        {
            _NeedsToVisitChildren = true;
            object nodeKey = _TreeList.GetNodeKey(node);
            if (_ExpandedParentKeys.Contains(nodeKey))
            {
                _NeedsToVisitChildren = false;
                _ExpandedParentKeys.Remove(nodeKey);
                node.ExpandAll();
            }
            else if (_ExpandedSingleKeys.Contains(nodeKey))
            {
                node.Expanded = true;
                _ExpandedSingleKeys.Remove(nodeKey);
            }
        }

        public override bool CanContinueIteration(TreeListNode node)
        {
            return _ExpandedParentKeys.Count > 0 || _ExpandedSingleKeys.Count > 0;
        }

        public override bool NeedsVisitChildren(TreeListNode node)
        {
            // Does not require the node to be expanded, so keys below collapsed nodes can still be
            // matched.
            return node.HasChildren == true && _NeedsToVisitChildren == true;
        }
    }
}
