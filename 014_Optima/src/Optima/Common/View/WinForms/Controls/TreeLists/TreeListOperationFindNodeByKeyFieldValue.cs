/*
 * Walks a tree list looking for the first node whose key, read through OpTreeListBase.GetNodeKey,
 * matches a given value. The match is stored in Node, which stays null when nothing matches.
 */
using DevExpress.XtraTreeList.Nodes.Operations;
using System;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Data;

namespace Optima.Common.View.WinForms.Controls.TreeLists
{
    public class TreeListOperationFindNodeByKeyFieldValue : TreeListOperation
    {
		object val;
		string fieldName;
		bool isNullKey;
		TreeListNode node;
		 
		public TreeListOperationFindNodeByKeyFieldValue(object val, string fieldName)
		{
			this.val = null;
			this.val = val;
			this.fieldName = fieldName;
			node = null;
			this.isNullKey = TreeListData.IsNull(val);
		}
        /// <summary>
        /// Once a match is stored, false is returned and the walk stops, so the first match is
        /// kept.
        /// </summary>
        public override bool CanContinueIteration(TreeListNode node)
        {
            return Node == null;
        }
        protected bool IsNull { get { return isNullKey; } }

        public override void Execute(TreeListNode node)
        {
            var nodeKey = (node.TreeList as OpTreeListBase).GetNodeKey(node);
            if (EqualsKeyValue(nodeKey))
                this.node = node;
        }
        private bool EqualsKeyValue(object val) {
			// A search value that TreeListData.IsNull treats as null is compared by reference. Any
			// other value uses object.Equals, so equal boxed values match.
			if (IsNull) return this.val == val;
			else return object.Equals(this.val, val);
		}
		public TreeListNode Node { get { return node; } }

        
    }
}
