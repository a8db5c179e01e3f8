/*
 * Sums only nodes whose check state is fully Checked, and the base still applies the mode filter.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Operations
{
	public class OpTreeListOperationCalcSummarySumForSelectedNodes : OpTreeListOperationCalcSummarySum
    {
		public OpTreeListOperationCalcSummarySumForSelectedNodes(TreeListColumn column, SummaryItemType item, TreeListSummaryMode mode)
			: base(column, item, mode)
		{
		}

		public override void Execute(TreeListNode node)
		{
			// Indeterminate and unchecked nodes contribute nothing to the sum.
			if (node.CheckState == CheckState.Checked)
				base.Execute(node);
		}
	}
}
