namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	/// <summary>
	/// The element state when in checked or unchecked state.
	/// </summary>
	public enum StateOnChecked
	{
		/// <summary>
		/// Use default behaviour.
		/// </summary>
		Default,

		/// <summary>
		/// The element is enabled.
		/// </summary>
		Enabled,

		/// <summary>
		/// The element is disabled but not necesserilly in Read Only mode
		/// </summary>
		Disabled,

		/// <summary>
		/// The element is in edit mode.
		/// </summary>
		Editable,

		/// <summary>
		/// The element is in Read Only mode.
		/// </summary>
		ReadOnly,

		/// <summary>
		/// The element is visible.
		/// </summary>
		Visible,

		/// <summary>
		/// The element is hidden.
		/// </summary>
		Hidden
	}
}
