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
		// the names the 014 forms use
		ReadOnlyNoEdit = Locked,
		CanEdit = Normal
	}
}
