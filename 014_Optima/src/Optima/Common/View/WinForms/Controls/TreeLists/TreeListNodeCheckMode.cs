namespace Optima.Common.View.WinForms.Controls.TreeLists
{
	/// <summary>
	/// Checkbox mode in tree list view.
	/// </summary>
	public enum TreeListNodeCheckMode
	{
        Standard,
        CascadeCheck,
        CascadeCheckWithIndeterminateState,
        CascadeCheckRootNodesOnly,
        /// <summary>
        /// Members cover plain checking, cascading to children, indeterminate parent state and
        /// automatic parent checking.
        /// </summary>
        CascadeCheckWithAutoCheckParent,
		Custom,
		StandardWithAutoCheckChildren
	}
}
