/*
 * Walks a DevExpress tree list as a node operation and records the key of every checked node it
 * visits, with keys read through the OpTreeListBase given at construction. Run it over the tree
 * first, then read the gathered keys as an array.
 */
namespace CheckedKeyCollection
{
    using DevExpress.XtraTreeList.Nodes.Operations;
    using Optima.Common.View.WinForms.Controls.TreeLists;
    using System.Collections.Generic;

    internal class CheckedKeyCollector : TreeListOperation
    {
        private OpTreeListBase treeListBase;
        private List<object> SelectedKeysToRestore;

        public CheckedKeyCollector(OpTreeListBase treeListBase)
        {
            this.SelectedKeysToRestore = new List<object>();
            this.treeListBase = treeListBase;
        }

        public object[] GetCheckedKeys()
        {
            return this.SelectedKeysToRestore.ToArray();
        }

        public override void Execute(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            // Keys are added in visit order, and no duplicate check is made.
            if (node.Checked)
            {
                object key = this.treeListBase.GetKey(node);
                this.SelectedKeysToRestore.Add(key);
            }
        }

        /// <summary>
        /// Descent continues only below nodes that have children.
        /// </summary>
        public override bool NeedsVisitChildren(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            return (node.Nodes.Count > 0);
        }
    }
}
