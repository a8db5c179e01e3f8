namespace Optima.Common.View.WinForms.Controls
{
	/// <summary>
	/// Rozszerza IReadOnlySupport o dodatkowe metody pozwalające kontrolować TabStop dla trybów edycji i ReadOnly.
	/// </summary>
	public interface IReadOnlySupportExtended : IReadOnlySupport
	{
		/// <summary>
		/// Tab stop used while the control is editable. TabStop holds the current, mode-dependent
		/// value.
		/// </summary>
		bool TabStopWhenEditable { get; set; }
		bool TabStop { get; set; }
	}
}
