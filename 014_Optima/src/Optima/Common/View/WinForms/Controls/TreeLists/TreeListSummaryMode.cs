namespace Optima.Common.View.WinForms.Controls.TreeLists
{
	/// <summary>
	/// Defines the method of calculating the footer summaries in tree lists.
	/// </summary>
	public enum TreeListSummaryMode
	{
		AllNodes,
		LeafOnly,
		BranchOnly,
		/// <summary>
		/// Mixed mode: leaf nodes are summed for the selection and branch nodes for the total.
		/// </summary>
		LeafForSelectedAndBranchForTotal
	}
}
