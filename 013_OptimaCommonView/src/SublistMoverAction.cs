namespace Optima.Common.View
{
	/// <summary>
	/// Akcja przenieś.
	/// </summary>
	public enum SublistMoverAction
	{
		/// <summary>
		/// Action used to move items between sublists.
		/// </summary>
		Add,
		Remove,
		Clear
	}
}
