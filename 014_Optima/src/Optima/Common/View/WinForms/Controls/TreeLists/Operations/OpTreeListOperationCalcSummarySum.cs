/*
 * Sums a column as decimals over the nodes the summary mode admits, adding into the inherited fSum
 * field. Null, DBNull and unconvertible cells each add zero.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms;
using System;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Operations
{
	public class OpTreeListOperationCalcSummarySum : TreeListOperationCalcSummarySum
	{
		protected TreeListSummaryMode mode;

		public OpTreeListOperationCalcSummarySum(TreeListColumn column, SummaryItemType item, TreeListSummaryMode mode)
			: base(column)
		{
			this.mode = mode;
		}

		public override void Execute(TreeListNode node)
		{
			if (SummaryNodeFilter.IsNodeIncluded(mode, node))
			{
				object value = node[base.Column];
				decimal num = 0;
				// The cell value is read from the column the operation was built for.
				if (!value.IsNullOrDBNull())
				{
					try
					{
						// If the conversion fails, the cell counts as 0 instead of stopping the
						// whole summary.
						num = System.Convert.ToDecimal(value);
					}
					catch
					{
						num = 0;
					}
				}
				// fSum accumulates across every Execute call, and the average class reads it.
				this.fSum += num;
			}
		}
	}
}
