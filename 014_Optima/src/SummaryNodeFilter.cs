/*
 * Decides which nodes the summary operations may include, based on the summary mode and whether
 * the node is visible.
 */
using DevExpress.XtraTreeList.Internal;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.View.WinForms.Controls.TreeLists;

internal class SummaryNodeFilter
{
	internal static bool IsNotBranchOnlyMode(TreeListSummaryMode mode)
	{
		if (mode == TreeListSummaryMode.BranchOnly)
		{
			return false;
		}
		return true;
	}

	internal static bool IsNodeIncluded(TreeListSummaryMode mode, TreeListNode node)
	{
		// A hidden node is always excluded. LeafOnly admits only childless nodes, while both
		// AllNodes and BranchOnly admit every visible node.
		return TreeListFilterHelper.IsNodeVisible(node) && ((mode == TreeListSummaryMode.AllNodes || (mode == TreeListSummaryMode.LeafOnly && !node.HasChildren)) || mode == TreeListSummaryMode.BranchOnly);
	}
}
