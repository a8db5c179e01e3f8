/*
 * Decides whether a tree list node counts toward summaries under a summary mode, rejecting nodes
 * the filter helper reports hidden.
 */
using DevExpress.XtraTreeList.Internal;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.View.WinForms.Controls.TreeLists;

namespace TreeListHelpers
{
    internal class TreeListSummaryHelper
    {
        internal static bool AllowsLeafSummary(TreeListSummaryMode mode)
        {
            // Only BranchOnly rules out leaf summaries; every other value, undefined ones
            // included, allows them.
            if (mode == TreeListSummaryMode.BranchOnly)
                return false;
            return true;
        }

        internal static bool IsNodeSummarized(TreeListSummaryMode mode, TreeListNode node)
        {
            if (!TreeListFilterHelper.IsNodeVisible(node))
                return false;

            switch (mode)
            {
                // A visible node with children returns false here; a childless one returns true.
                case TreeListSummaryMode.LeafOnly:
                    return !node.HasChildren;
                case TreeListSummaryMode.BranchOnly:
                    return true;
                case TreeListSummaryMode.AllNodes:
                    return true;
                default:
                    return false;
            }
        }
    }
}
