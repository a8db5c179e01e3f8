/*
 * Counts the fully Checked nodes in one collection only, without looking at nested children.
 */
using DevExpress.XtraTreeList.Nodes;
using System.Windows.Forms;

internal static class TreeListNodesExtensions
{
	public static int CountCheckedNodes(TreeListNodes treeListNodes)
	{
		var count = 0;
		foreach (TreeListNode node in treeListNodes)
		{
			if (node.CheckState == CheckState.Checked) count++;
		}

		return count;
	}
}
