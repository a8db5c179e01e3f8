/*
 * Walks the tree list's nodes as a DevExpress node operation and records which expanded nodes
 * should be reopened, split into two key lists. An expanded node whose whole subtree is also
 * expanded is stored once as a parent item, and its children are skipped. Otherwise the node is
 * stored as a single item and the walk goes into its children. Keys come from the list's GetKey,
 * and the properties return new array copies on each read.
 */
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.Nodes;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Operations
{
    /// <summary>
    /// Operacja zbiera informacje o aktualnie rozwiniętych wierszach.
    /// </summary>
    public class TreeListGetExpandingInfoOperation : TreeListOperation
    {
        private OpTreeListBase _TreeList;
        private List<object> _ExpandedSingleItems;
        private List<object> _ExpandedParentItems;
        private bool _NeedsToVisitChildren;

        public TreeListGetExpandingInfoOperation(OpTreeListBase treeList)
        {
            _ExpandedSingleItems = new List<object>();
            _ExpandedParentItems = new List<object>();
            _NeedsToVisitChildren = true;

            this._TreeList = treeList;
        }

        public object[] ExpandedSingleItems
        {
            get
            {
                return _ExpandedSingleItems.ToArray();
            }
            
        }

        public object[] ExpandedParentItems
        {
            get
            {
                return _ExpandedParentItems.ToArray();
            }
        }

        public override void Execute(TreeListNode node)
        {
            // Reset on every node, so NeedsVisitChildren answers for the node just executed.
            // Children are entered only for an expanded node that was recorded as a single item.
            _NeedsToVisitChildren = false;
            if (node.HasChildren == true && node.Expanded == true)
            {
                if (IsAllNodeChildrenExpanded(node))
                {
                    object key = _TreeList.GetKey(node);
                    _ExpandedParentItems.Add(key);
                }
                else
                {
                    object key = _TreeList.GetKey(node);
                    _ExpandedSingleItems.Add(key);
                    _NeedsToVisitChildren = true;
                }
            }
        }

        public override bool NeedsVisitChildren(TreeListNode node)
        {
            return node.Expanded == true && node.HasChildren == true && _NeedsToVisitChildren == true;
        }

        /// <summary>
        /// Checks recursively that every descendant with children is expanded; a node without
        /// children yields true, and the loop stops at the first failure. Example: A is expanded
        /// with a leaf B and a collapsed C that has children, so the result is false and A goes to
        /// the single list.
        /// </summary>
        private bool IsAllNodeChildrenExpanded(TreeListNode node)
        {
            bool isAllChildrenExpanded = true;

            foreach (TreeListNode child in node.Nodes)
            {
                isAllChildrenExpanded &= (child.HasChildren == false || child.Expanded == true) && IsAllNodeChildrenExpanded(child);
                if (isAllChildrenExpanded == false)
                {
                    break;
                }
            }
            return isAllChildrenExpanded;
        }
    }
}
