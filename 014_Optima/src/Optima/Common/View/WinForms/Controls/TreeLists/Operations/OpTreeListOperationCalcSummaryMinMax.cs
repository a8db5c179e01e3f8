using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.View.WinForms;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Operations
{
	public class OpTreeListOperationCalcSummaryMinMax : TreeListOperationCalcSummaryMinMax
	{
		private TreeListSummaryMode mode;

		/// <summary>
		/// The summary kind chooses the comparison: Max keeps the greatest value, anything else the least.
		/// </summary>
		public OpTreeListOperationCalcSummaryMinMax(TreeListColumn column, SummaryItemType item, TreeListSummaryMode mode)
			: base(column, item == SummaryItemType.Max)
		{
			this.mode = mode;
		}

		public override void Execute(TreeListNode node)
		{
			// Only nodes that pass the mode filter reach the base min/max comparison.
			if (SummaryNodeFilter.IsNodeIncluded(mode, node))
			{
				base.Execute(node);
			}
		}
	}
}
