/*
 * Collects the keys of tree list nodes that pass the filter helper's visibility check, taking the
 * constructor's node first and then each node the traversal passes to Execute, and descends only
 * into nodes that have children.
 */
namespace TreeListKeyCollection
{
    using DevExpress.XtraTreeList.Internal;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraTreeList.Nodes.Operations;
    using Optima.Common.View.WinForms.Controls.TreeLists;
    using System.Collections.Generic;

    internal class VisibleKeyCollector : TreeListOperation
    {
        private OpTreeListBase treeList;
        private List<object> keys = new List<object>();

        public VisibleKeyCollector(OpTreeListBase treeList, TreeListNode node)
        {
            this.treeList = treeList;
            if (TreeListFilterHelper.IsNodeVisible(node))
            {
                keys.Add(treeList.GetKey(node));
            }
        }

        public object[] Items
        {
            // ToArray copies on each call, so an array already returned does not change as more
            // keys are added.
            get { return keys.ToArray(); }
        }

        public override bool NeedsFullIteration
        {
            get { return false; }
        }

        public override void Execute(TreeListNode node)
        {
            if (TreeListFilterHelper.IsNodeVisible(node))
            {
                keys.Add(treeList.GetKey(node));
            }
        }

        public override bool NeedsVisitChildren(TreeListNode node)
        {
            return node.Nodes.Count > 0;
        }
    }
}
