/*
 * Rules for which tree-list nodes a summary counts under each summary mode.
 */
using Optima.Common.View.WinForms.Controls.TreeLists;

namespace TreeListSummaryRules
{
	internal class TreeListSummaryHelper
	{
		internal static bool IsNotBranchOnlyMode(TreeListSummaryMode mode)
		{
			if (mode == TreeListSummaryMode.BranchOnly)
			{
				return false;
			}
			return true;
		}

		internal static bool IsNodeCountedForSummary(TreeListSummaryMode mode, DevExpress.XtraTreeList.Nodes.TreeListNode node)
		{
			// A node must first pass the filter visibility check; then AllNodes and BranchOnly
			// count it, LeafOnly counts it only if it has no children, and any other mode doesn't
			// count it.
			return DevExpress.XtraTreeList.Internal.TreeListFilterHelper.IsNodeVisible(node) && (!(mode != TreeListSummaryMode.AllNodes && (mode != TreeListSummaryMode.LeafOnly || node.HasChildren)) || mode == TreeListSummaryMode.BranchOnly);
		}
	}
}
