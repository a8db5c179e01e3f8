namespace Optima.Common.View.WinForms.Controls
{
	/// <summary>
	/// Typ OpDropDownItem
	/// </summary>
	public enum OpDropDownItemType
	{
		/// <summary>
		/// Values are explicit, so Custom (0) is the default for an unset field. Do not renumber.
		/// </summary>
		Custom = 0,
		All = 1,
		New = 2,
		Empty = 3
	}
}
