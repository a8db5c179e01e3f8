namespace Optima.Common.View
{
	public enum ViewMode
	{
		/// <summary>
		/// Locked differs from ReadOnly by its own value.
		/// </summary>
		Normal = 0,
		ReadOnly = 1,
		Locked = 2,
		AddNew = 3, // a view opened to add a record (014's validation checks read-only controls then)
		// the names the 014 forms use
		ReadOnlyNoEdit = Locked,
		CanEdit = Normal
	}
}
