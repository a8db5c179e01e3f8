/*
 * Gathers every checked node met during a DevExpress tree list operation, keeping the node objects
 * themselves rather than their keys. Children are visited only below nodes that have any, so the
 * whole tree is walked.
 */
namespace CheckedNodeCollection
{
    using DevExpress.XtraTreeList.Nodes.Operations;
    using Optima.Common.View.WinForms.Controls.TreeLists;
    using System.Collections.Generic;

    internal class CheckedNodeCollector : TreeListOperation
    {
        private OpTreeListBase treeListBase;
        private List<DevExpress.XtraTreeList.Nodes.TreeListNode> CheckedNodes;

        public CheckedNodeCollector(OpTreeListBase treeListBase)
        {
            this.CheckedNodes = new List<DevExpress.XtraTreeList.Nodes.TreeListNode>();
            this.treeListBase = treeListBase;
        }

        /// <summary>
        /// Hands out the internal list itself, so nodes added by later Execute calls appear in it,
        /// and changes made by the caller affect it.
        /// </summary>
        public IList<DevExpress.XtraTreeList.Nodes.TreeListNode> GetCheckedNodes()
        {
            return this.CheckedNodes;
        }

        public override void Execute(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            if (node.Checked)
            {
                this.CheckedNodes.Add(node);
            }
        }

        public override bool NeedsVisitChildren(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            return (node.Nodes.Count > 0);
        }
    }
}
