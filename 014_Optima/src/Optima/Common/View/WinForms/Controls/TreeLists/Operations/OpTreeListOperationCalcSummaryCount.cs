/*
 * Counts the nodes the summary mode admits, ignoring the column's values, so rows with null cells
 * are counted too.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Operations
{
	public class OpTreeListOperationCalcSummaryCount : TreeListOperationCalcSummary
	{
		private int count;
		private TreeListSummaryMode mode;

		public OpTreeListOperationCalcSummaryCount(DevExpress.XtraTreeList.Columns.TreeListColumn column, SummaryItemType item, TreeListSummaryMode mode)
			: base(column)
		{
			this.mode = mode;
		}

		public override void Execute(TreeListNode node)
		{
			// Each admitted visit adds one, so the count depends on how many nodes the traversal
			// visits.
			if (SummaryNodeFilter.IsNodeIncluded(mode, node))
			{
				count++;
			}
		}

		public override object Result
		{
			get
			{
				// The count is returned as a boxed int, not a decimal.
				return count;
			}
		}
	}
}
