
/*
 * Binds OpTreeListBaseViewInfo to an OpTreeSublist, adding nothing beyond passing the sublist to
 * the base.
 */
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure {
	public class OpTreeSublistViewInfo : OpTreeListBaseViewInfo {
        public OpTreeSublistViewInfo(OpTreeSublist treeList) : base(treeList) {
        }
	}
}
