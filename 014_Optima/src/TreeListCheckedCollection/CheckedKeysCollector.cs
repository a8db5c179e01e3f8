/*
 * Tree-list operation that sorts checked nodes into two key lists as it visits them: nodes whose
 * whole subtree is checked, and nodes that are checked without that. Once a node's key is in the
 * fully checked list, NeedsVisitChildren stops descent below it, so that list holds only the
 * topmost such nodes. Results are read afterwards as array copies.
 */
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using Optima.Common.View.WinForms.Controls.TreeLists;

namespace TreeListCheckedCollection
{
    internal class CheckedKeysCollector : TreeListOperation
    {
        private OpTreeListBase treeList;
        private List<object> checkedKeys;
        private List<object> fullyCheckedKeys;

        public object[] GetCheckedKeys() {
            return checkedKeys.ToArray();
        }

        public object[] GetFullyCheckedKeys() {
            return fullyCheckedKeys.ToArray();
        }

        public CheckedKeysCollector(OpTreeListBase treeList) {
            checkedKeys = new List<object>();
            fullyCheckedKeys = new List<object>();
            this.treeList = treeList;
        }

        public override void Execute(TreeListNode node) {
            // Example: a checked parent with a checked leaf A and an unchecked leaf B is not fully
            // checked, so its key goes to checkedKeys; A, a checked leaf, counts as fully checked;
            // B adds nothing.
            bool fullyChecked = IsFullyChecked(node);
            if (fullyChecked) {
                object key = treeList.GetKey(node);
                fullyCheckedKeys.Add(key);
            } else {
                if (node.Checked) {
                    object key = treeList.GetKey(node);
                    checkedKeys.Add(key);
                }
            }
        }

        public override bool NeedsVisitChildren(TreeListNode node) {
            object key = treeList.GetKey(node);
            if (fullyCheckedKeys.Contains(key)) {
                return false;
            }
            return node.Nodes.Count > 0;
        }

        private bool IsFullyChecked(TreeListNode node) {
            if (node.Checked) {
                bool result = true;
                foreach (TreeListNode child in node.Nodes) {
                    result &= IsFullyChecked(child);
                    if (!result) {
                        break;
                    }
                }
                return result;
            }
            return false;
        }
    }
}
