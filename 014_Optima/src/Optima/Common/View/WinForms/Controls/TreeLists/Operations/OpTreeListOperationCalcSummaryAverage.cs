/*
 * Averages a column over the nodes the summary mode admits, reusing the inherited sum and counting
 * the nodes it added.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.View.WinForms;
using System;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Operations
{
	public class OpTreeListOperationCalcSummaryAverage : OpTreeListOperationCalcSummarySum
	{
		private int count;

		public OpTreeListOperationCalcSummaryAverage(TreeListColumn column, SummaryItemType item, TreeListSummaryMode mode)
			: base(column, item, mode)
		{
			count = 0;
		}

		public override void Execute(TreeListNode node)
		{
			base.Execute(node);
			// This uses the same filter as the base sum, so fSum and count cover the same nodes;
			// null values add 0 but still count, e.g. 2, null, 10 gives 12/3 = 4.
			if (SummaryNodeFilter.IsNodeIncluded(mode, node))
			{
				count++;
			}
		}

		public override object Result
		{
			get
			{
				// Returning zero avoids dividing by zero when no node was admitted.
				if (count == 0)
				{
					return Decimal.Zero;
				}
				return fSum / (Decimal)count;
			}
		}
	}
}
