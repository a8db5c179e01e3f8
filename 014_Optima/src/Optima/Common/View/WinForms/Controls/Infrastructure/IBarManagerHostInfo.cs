namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	/// <summary>
	/// Interfejs for element which is or not is hosted in BarManager.
	/// Example: button checkpoint in list toolbar.
	/// </summary>
	public interface IBarManagerHostInfo
	{
		/// <summary>
		/// Whether the element sits in a BarManager. Layout and painting differ between the two
		/// cases.
		/// </summary>
		bool HasBarManager { get; }
	}
}
