/*
 * Counts nodes in the given collection whose state is exactly Checked; indeterminate ones aren't
 * counted, and the loop doesn't descend into child nodes.
 */
using System.Windows.Forms;

namespace TreeListCheckCounting
{
    using DevExpress.XtraTreeList.Nodes;

    internal static class TreeListNodeCounter
    {
        public static int CountCheckedNodes(TreeListNodes nodes)
        {
			int count = 0;
			foreach (TreeListNode node in nodes)
			{
				if (node.CheckState == CheckState.Checked)
					count++;
			}
			return count;
        }
    }
}
