using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.View.WinForms;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Operations
{
	public class OpTreeListOperationCalcSummaryMinMax : TreeListOperationCalcSummaryMinMax
	{
		private TreeListSummaryMode mode;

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
