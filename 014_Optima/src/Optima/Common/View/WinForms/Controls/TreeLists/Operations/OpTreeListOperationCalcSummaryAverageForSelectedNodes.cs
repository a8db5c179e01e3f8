/*
 * Averages only over nodes whose check state is fully Checked, then applies the mode filter
 * through the base.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Operations
{
	public class OpTreeListOperationCalcSummaryAverageForSelectedNodes : OpTreeListOperationCalcSummaryAverage
	{
		public OpTreeListOperationCalcSummaryAverageForSelectedNodes(TreeListColumn column, SummaryItemType item, TreeListSummaryMode mode)
			: base(column, item, mode)
		{
		}

		public override void Execute(TreeListNode node)
		{
			// Indeterminate and unchecked nodes add nothing to either the sum or the count.
			if (node.CheckState == CheckState.Checked)
				base.Execute(node);
		}
	}
}
