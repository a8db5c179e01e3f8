/*
 * Binds OpTreeListBaseViewInfo to an OpTreeList, adding nothing beyond passing the tree to the
 * base.
 */
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure {
	public class OpTreeListViewInfo : OpTreeListBaseViewInfo {
        public OpTreeListViewInfo(OpTreeList treeList) : base(treeList) {
        }
	}
}
